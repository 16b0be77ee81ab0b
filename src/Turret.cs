using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Aims inside a cone of m_Angle degrees and m_Range units, hits one target at a time, and draws
/// the cone with a LineRenderer.
/// </summary>
public class Turret : MonoBehaviour
{
    [SerializeField]
    private AudioClip m_AttackSound;
    //Enemies placeholder
    [SerializeField]
    private List<Enemy> m_Enemies;
    //Tower values
    [SerializeField]
    private float m_Range;
    [SerializeField]
    private float m_Angle;
    [SerializeField]
    private float m_Damages;
    [SerializeField]
    private float m_FireRate;
    private float m_Timer;
    
    //Conteneurs de proprietes bonus des tours
    [SerializeField]
    public int m_Price;
    [SerializeField]
    private bool IsSlowing;
    [SerializeField]
    private float m_SlowAmount;
    [SerializeField]
    private float m_SlowTime;
    //Modes d'utilisation


    private bool m_DisplayLineRenderer;
    [System.NonSerialized]
    public bool m_RotationMode;
    private bool m_CanAttack;

    private Enemy m_Target;
    /// <summary>
    /// Counts clicks in rotation mode; rotation mode ends on the second click.
    /// </summary>
    private int m_RotationClicks;
    private LineRenderer m_LineRenderer;
    // Start is called before the first frame update
    private Vector3 m_FixedForward;
    protected virtual void Start()
    {
        m_DisplayLineRenderer = true;
        m_RotationMode = false;
        m_LineRenderer = GetComponent<LineRenderer>();
        m_Timer = 0;
        m_RotationClicks = 0;
        m_CanAttack = false;
        m_FixedForward = transform.forward;
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        // The enemy list is rebuilt every frame from EnemyManager, and destroyed entries are
        // skipped.
        m_Enemies.Clear();
        foreach (var tmp in EnemyManager.m_CurrentMonsters)
        {
            if (tmp != null)
                m_Enemies.Add(tmp.GetComponent<Enemy>());
        }
        // The turret turns to face its target, while DetectEnemy tests the cone against the aimed
        // direction m_FixedForward.
        if (m_Target != null && m_RotationMode == false)
        {
            Vector3 targetPos = m_Target.transform.position;
            targetPos.y = transform.position.y;
            transform.LookAt(targetPos);
        }
        // DrawLineRenderer must run before DetectEnemy because it rotates the turret and then
        // resets forward to m_FixedForward.
        DrawLineRenderer();
        SetRotation();
        DetectEnemy();
        ShootAt();
    }

    public void SetRotation()
    {
        //Quand on clique pour bouger, on affiche la portée
        if (m_RotationMode == true)
        {
            m_DisplayLineRenderer = true;
            //On cree un rayon depuis lendroit
            Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(_ray.origin, _ray.direction * 1000, Color.red);
            RaycastHit hitZone;
            if (Physics.Raycast(_ray, out hitZone))
            {
                Vector3 newForward = hitZone.point;
                newForward.y = transform.position.y;
                transform.LookAt(newForward);
            }
            //On enregistre la position de la tour pour gerer lattack
            m_FixedForward = transform.forward;
            // The click that placed the tower also counts, so the second click fixes the
            // direction.
            if (Input.GetMouseButtonDown(0))
            {
                m_RotationClicks++;
                if(m_RotationClicks == 2)
                {
                    m_RotationMode = false;
                    m_DisplayLineRenderer = false;
                    m_CanAttack = true;
                }
            }
        }
    }

    protected void ShootAt()
    {
        // SetRotation sets m_CanAttack once the tower is placed and aimed, so a tower still being
        // dragged or aimed never fires.
        if (m_Target != null && m_FireRate < m_Timer && m_CanAttack == true)
        {
            AudioSource.PlayClipAtPoint(m_AttackSound, transform.position);
            m_Timer = 0;
            m_Target.GetDamaged(m_Damages);
        }
        m_Timer += Time.deltaTime;
    }

    private void DetectEnemy()
    {
        //On a deja une cible, check si il est toujours dans la zone
        if (m_Target != null)
        {
            Vector3 targetPosition = m_Target.transform.position;
            targetPosition.y = transform.position.y;
            // The distance is 3D, while the angle uses the flattened position; a 90 degree m_Angle
            // allows 45 degrees on each side.
            if (Vector3.Distance(transform.position, m_Target.transform.position) <= m_Range && Vector3.Angle(targetPosition - transform.position, m_FixedForward) <= m_Angle / 2)
            {
                return;
            }
            m_Target = null;
        }

        //On check dans tous les ennemis pas deja choisi si ils sont dans la zone
        foreach (var enemy in m_Enemies)
        {
            Vector3 enemyPosition = enemy.transform.position;
            enemyPosition.y = transform.position.y;
            if (Vector3.Distance(transform.position, enemy.transform.position) <= m_Range && Vector3.Angle(enemyPosition - transform.position, m_FixedForward) <= m_Angle / 2)
            {
                m_Target = enemy;
                Debug.Log("TARGET LOCKED !");
                return;
            }
        }
    }

    private void DrawLineRenderer()
    {
        // 30 points: the apex, 28 points on the arc and the apex again, drawing a closed fan.
        int count = 30;

        if (m_DisplayLineRenderer)
        {
            if (m_LineRenderer != null)
            {
                m_LineRenderer.positionCount = count;
                Vector3 bckpFwd = transform.forward;
                m_LineRenderer.SetPosition(0, transform.position);
                //On veut faire Angle/nbpoint rotation
                float incrmt = m_Angle / (count - 2);
                //On rotate avec un demi angle pour avoir langle complet entre les 2 vecteurs
                transform.Rotate(transform.up, m_Angle / 2);
                //Vue qu'il est déja rotate de son angle, yaura pas de rotation pour le point 1
                m_LineRenderer.SetPosition(1, transform.position + (transform.forward * m_Range));
                for (int i = 0; i < count - 2; ++i)
                {
                    transform.Rotate(transform.up, -incrmt);
                    m_LineRenderer.SetPosition(i + 2, transform.position + (transform.forward * m_Range));
                }
                m_LineRenderer.SetPosition(count - 1, transform.position);
                //On set pour avoir le meme position pour le debut et la fin
                transform.forward = bckpFwd;
                transform.Rotate(transform.up, -m_Angle / 2);
                m_LineRenderer.SetPosition(count - 2, transform.position + (transform.forward * m_Range));
                // This puts forward back to the stored aim, undoing every Rotate call made above.
                transform.forward = m_FixedForward;
            }
        }
        else if (m_LineRenderer != null)
        {
            m_LineRenderer.positionCount = 0;
        }
    }
}
