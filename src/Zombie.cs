/*
 * Drives one enemy. It faces the player, reads the player's active weapon stats, starts moving or
 * attacking according to its type, takes damage from hits and plays a death sequence. OnEnable
 * calls SetPlayerAttackable, which runs StartMoving after a random delay. StartMoving caches the
 * animator hashes, then either sets Move or begins the attack loop for the type. Hits arrive
 * through ShotReceived and DamageCalculation, which lower lifePoints. Each attack coroutine loops
 * while life remains; all except the boss's then call IsDeathMethod.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Zombie : ZombieBase
{
    /// <summary>
    /// The numeric value scales hit scores in ShotReceived: None is 0, Thrower 1 up to WalkThrower
    /// 6, and Boss 10. A Boss head shot with a base of 100 therefore scores 100 + 100*10 = 1100.
    /// </summary>
    public enum ZombieType
    {
        None,
        Thrower,
        Hitter,
        SuddenHitter,
        RangeThrower,
        RunThrower,
        WalkThrower,
        Boss = 10
    };

    public ZombieType readZType;
    /// <summary>
    /// This property reads and writes the serialized readZType, so the inspector value and code
    /// share one store.
    /// </summary>
    public ZombieType zType
    {
        get
        {
            return this.readZType;
        }
        set
        {
            this.readZType = value;
        }
    }

    [Header("Stats")]

    [SerializeField] public float lifePoints;

    /// <summary>
    /// Bounds for the random wait between attack checks; Awake resets both to 1 and 3 if either is
    /// zero or less.
    /// </summary>
    public float attackMinWaitTime = 1;
    public float attackMaxWaitTime = 3;

    [Header("Impact Zones (Base Points)")]

    public int headPoints = 100;
    public int torsoPoints = 10;
    public int legsPoints = 25;

    [Header("Boss Only")]

    public AudioClip bossRoarClip;

    [Range(1,100)]
    [Header("Damage")]

    public float zmbDamage = 1;

    [Header("Shot On Zombie Clip")]

    public AudioClip sndShotReceived;

    [SpaceAttribute(10)]

    /* Variables Privadas */

    [SerializeField] CollidersEvents[] thisObjectCols;

    Transform tr;

    Animator zmbAnim;

    AnimatorStateInfo zmbAnimState;

    Transform moveTo;

    Transform playerTr;

    Transform rightHandTr;

    ZombieFire zmbFire;

    AudioSource sndHitted;

    [SerializeField]
    public Weapon playerWeaponData;

    /// <summary>
    /// These are copied from the player's active weapon in WeaponData; wpDamage is what each hit
    /// subtracts.
    /// </summary>
    int wpDamage;
    int wpPrecission;
    float wpRange;

                        #region HASHES
            int moveHash;
            int deathTriggerHash;
            int damageTriggerHash;
            int deathTypeHash;
            int throwTypeValueHash;
            int throwTriggerHash;
            int crouchedIdleHash;
            int idleHash;
            int hitterAttackTrigger;
            int hitterMovement;
            int slashTriggerHash;
            int attackTriggerHash;
            int simulatedTriggerHash;
            int beginPhaseTriggerHash;
            int tauntValueHash;
            int attackTypeValue;
            /// <summary>
            /// Life threshold for the boss's simulated death; it is set to half the starting life
            /// and cleared to zero once used.
            /// </summary>
            float simulatedDeathValue;
                /// <summary>
                /// Set by DisableDamage: true when its argument is 0.
                /// </summary>
                bool isTaunting;
            int valueTriggerHash;
            int triggerHashToLaunch;
        #endregion

    float attackWaitTime;

    GameObject weaponPrefab;

    /// <summary>
    /// Set once by IsDeathMethod; it stops LateUpdate from turning the zombie and blocks a second
    /// death trigger.
    /// </summary>
    bool isDeath;

    void Awake ()
    {
        // Inicialización de variables
        
        this.zType = readZType;
        
        gameObject.layer = LayerMask.NameToLayer ("Zombies");
        tr = transform;
        zmbAnim = GetComponentInChildren < Animator > ();
        thisObjectCols = GetComponentsInChildren < CollidersEvents > ();
        zmbFire = tr.GetComponentInChildren < ZombieFire > ();
        sndHitted = GetComponent < AudioSource > ();

        foreach (CollidersEvents col in thisObjectCols)
        {
            col.MySetParent(this);
        }

        // A Player must exist when Awake runs, since its transform is read at once.
        playerTr = FindObjectOfType <Player> ().transform;

        // Siempre mirando al player
        tr.LookAt(new Vector3 ( playerTr.position.x , tr.position.y , playerTr.position.z));

        if ( attackMinWaitTime <= 0 || attackMaxWaitTime <= 0 )
        {
            /* El juego lleva una lógica entre el tiempo que escoge al azar, para 
               que los zombies normales, se comporten de una forma coherente */

            attackMinWaitTime = 1f;
            attackMaxWaitTime = 3f;
        }

        /* Pùede ser de utilidad o puede que no,
            cojo la vida máxima al comienzo
            para sacar el valor de simulación de
            muerte en el boss  */

        simulatedDeathValue = lifePoints * .5f;
    }

    void OnEnable ()
    {
        // Activación
        SetPlayerAttackable ();

        // Escuchando a los eventos
        EventManager.StartListening ("Crouch" , PlayerIsAttackable );
        EventManager.StartListening ("Stand" , SetPlayerNonAttackable );
    } 
    
    void Start ()
    {
        // Start needs a direct child named RightHand; that child's first child, if there is one,
        // becomes the object to throw.
        rightHandTr = tr.FindChild ("RightHand");
        if (rightHandTr.childCount > 0)
        {
            weaponPrefab = rightHandTr.GetChild (0).gameObject;
        }
    }
    
    /// <summary>
    /// Unsubscribing with the same delegates added in OnEnable stops disabled zombies from
    /// receiving Crouch and Stand.
    /// </summary>
    void OnDisable () {

        // Desactivación
        SetPlayerNonAttackable ();

        // Liberar los eventos del event system
        EventManager.StopListening ("Crouch" , PlayerIsAttackable );
        EventManager.StopListening ("Stand" , SetPlayerNonAttackable );
    }

    void PlayerIsAttackable ()
    {
        // Crouched
    }

    void SetPlayerAttackable ()
    {
        WeaponData ();
        // Random.Range with ints excludes the upper bound, so the delay is 3 or 4 seconds.
        Invoke ("StartMoving" , Random.Range ( 3 , 5) );
    }

    void SetPlayerNonAttackable ()
    {

    }

    void WeaponData ()
    {
        playerWeaponData = Player.instance.weaponActive;

        // El rango viene en escalas de 10 en 10, de forma que pasamos a un rango de 0 a 1
        // en el que vamos a ser atacados.
        wpRange = playerWeaponData.range * 0.1f;

        // Daño y precisión vienen en base 100
        wpDamage = playerWeaponData.damage;
        wpPrecission = playerWeaponData.precission;
    }

    void StartMoving ()
    {

        // The hashes are cached on every StartMoving call, and only the ones this zType uses are
        // filled.
        GetAnimatorHashes ();

        // A zombie already at zero life when it starts moving turns off its colliders and plays
        // the death trigger.
        if ( lifePoints <= 0 )
        {
            DeactivateCols ();
            zmbAnim.SetTrigger (deathTriggerHash);
            return;
        }

        if ( zmbFire != null )
        {
            zmbFire.SetFather (gameObject);
        }
        
        // Thrower and Boss stand still and begin attacking at once; every other type walks until
        // something calls AttackTime, such as ZombieTrigger or ZombieMissionStopper.
        if (zType != ZombieType.Thrower && zType != ZombieType.Boss)
        {
            zmbAnim.SetBool (moveHash, true);
        }
        // Y sino
        else
        {
            AttackTime ();
        }
    }

    void GetAnimatorHashes ()
    {
        attackTriggerHash = Animator.StringToHash ("Attack");       
        damageTriggerHash = Animator.StringToHash ("Damage");       
        deathTriggerHash = Animator.StringToHash ("Death");   

        // Idle states are hashed with their full path, Base.<State>, so the attack loops can
        // compare them with fullPathHash.
        if (zType == ZombieType.RangeThrower)
        {
            moveHash = Animator.StringToHash ("Move");
            crouchedIdleHash = Animator.StringToHash ("Base.CrouchedIdle");
        }
        else if ( zType == ZombieType.Thrower)
        {
            deathTypeHash = Animator.StringToHash ("DeathType");
            crouchedIdleHash = Animator.StringToHash ("Base.Idle");
        }
        else if (zType == ZombieType.WalkThrower)
        {
            moveHash = Animator.StringToHash ("Move");
            throwTypeValueHash = Animator.StringToHash ("AttackType");
            idleHash = Animator.StringToHash ("Base.Idle"); 
        }
        else if (zType == ZombieType.RunThrower)
        {
            moveHash = Animator.StringToHash ("Move");
            throwTypeValueHash = Animator.StringToHash ("DeathType");
            idleHash = Animator.StringToHash ("Base.Idle");
        }
        else if ( zType == ZombieType.Hitter)
        {
            moveHash = Animator.StringToHash ("Move");
            hitterMovement = Animator.StringToHash ("AttackType");
            idleHash = Animator.StringToHash ("Base.Idle"); 
        }
        else if ( zType == ZombieType.SuddenHitter)
        {
            crouchedIdleHash = Animator.StringToHash ("Base.CrouchedIdle");
        }
        else if (zType == ZombieType.Boss)
        {
            attackTypeValue = Animator.StringToHash("AttackType");
            simulatedTriggerHash = Animator.StringToHash("SimulatedDeath");
            beginPhaseTriggerHash = Animator.StringToHash("BeginPhase");
            tauntValueHash = Animator.StringToHash("TauntValue");

            idleHash = Animator.StringToHash ("Base.Idle");
        }
    }

    public void ShotReceived ( GameObject go, float dist)
    {
            #region Score
                int score = 0;
                int impactZone = 0;

                // The hit sound plays even when the shot is then ignored.
                sndHitted.PlayOneShot ( sndShotReceived);

                // A hit on a zombie with no life left only turns off its colliders and replays the
                // death trigger.
                if (lifePoints <= 0)
                {
                    DeactivateCols ();
                    zmbAnim.SetTrigger (deathTriggerHash);
                    return;
                }

                // While the Move bool is set, a hit gives no score and no damage.
                if (zmbAnim.GetBool ("Move"))
                {
                    return;
                }
                
                // The zone comes from the name of the object hit: Head is 0, Spine is 1, anything
                // else is 2. Example: a Hitter (value 2) hit in the legs scores 25 + 25*2 = 75.
                if (go.name == ("Head"))
                {
                    impactZone = 0;
                    
                    score = headPoints + (headPoints * (int)zType);
                }
                else if (go.name == "Spine")
                {
                    impactZone = 1;

                    score = torsoPoints + (torsoPoints * (int)zType);
                }
                else
                {
                    impactZone = 2;

                    score = legsPoints + (legsPoints * (int)zType);
                }

        #endregion

        // Damage is applied before the score is reported.
        DamageCalculation ( dist , impactZone );
        GameUI.instance.ImpactScore ( score , impactZone );

    }


    /// <summary>
    /// El margen de daño que realiza el FireZone
    /// </summary>
    /// <param name="dist"></param>
    /// <param name="impZone"></param>
    public void DamageCalculation ( float dist , int impZone)

    {
        // Saber qué arma tiene actualmente el jugador
        if (playerWeaponData == null)
        {
            playerWeaponData = Player.instance.weaponActive;
        }

        // Daño realizado
        lifePoints -= wpDamage;

        // The boss fires SimulatedDeath the first time its life drops to half or below. The
        // threshold then becomes 0, so later hits play Damage until life reaches 0 or less.
        if ( lifePoints <= simulatedDeathValue && zType == ZombieType.Boss)
        {
            zmbAnim.SetTrigger ("SimulatedDeath");
            simulatedDeathValue = 0;
        }
        else
        {
            zmbAnim.SetTrigger (damageTriggerHash);
        }

    }   

    void LateUpdate ()
    {
        if (isDeath)
        {
            return;
        }
        // Siempre mirando al player
        tr.LookAt(new Vector3 ( playerTr.position.x , tr.position.y , playerTr.position.z));
    }

    public void IsDeathMethod ()
    {

        // This guard makes sure the death trigger and the random DeathType value are set only
        // once.
        if (isDeath)
        {
            return;
        }

        // Un valor random que regula el tipo de muerte que va a heredar el zombie
        zmbAnim.SetBool (moveHash, false);
        zmbAnim.SetInteger (deathTypeHash, Random.Range ( 0 , 100));
        zmbAnim.SetTrigger (deathTriggerHash);
        isDeath = true;
    }

    public void DeathComplete ()
    {   
        string myType = string.Empty;

        DeactivateCols ();

        // The event name is the type's enum name, for example Kills Zombie Hitter.
        myType = "Kills Zombie " + zType.ToString();

        Analytics.ReportEvent("Game", myType );

        zmbAnim.StopPlayback ();
        EventManager.OnZombieDiesEvent ( this );
        
        // A coroutine cannot start on an inactive object, so the blink is skipped if the zombie is
        // already hidden.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine (Dissapear ());
        }
    }

    IEnumerator Dissapear ()
    {
        bool blink = true;
        int blinkingTimes = 0;

        Renderer myRenderer = GetComponentInChildren < SkinnedMeshRenderer > ();

        // The renderer is on for even counts and toggles every 0.2 s. The loop ends after seven
        // waits, about 1.4 seconds, and then the object is deactivated.
        while ( blink )
        {
            myRenderer.enabled = (blinkingTimes % 2 == 0) ? true : false;
            yield return new WaitForSeconds ( 0.2f );
            blinkingTimes ++;

            if (blinkingTimes > 6)
            {
                blink = false;
            }

        }

        myRenderer.enabled = false;

        gameObject.SetActive ( false );

    }

    public void BoringShotComplete ()
    {
        AttackTime ();
    }

    public void AttackTime ()

    {
        // Walking types are stopped before they attack; Thrower and Boss never set Move in
        // StartMoving.
        if (zType != ZombieType.Thrower && zType != ZombieType.Boss )
        {
            zmbAnim.SetBool (moveHash , false);
        }   

        attackWaitTime = Random.Range ( attackMinWaitTime, attackMaxWaitTime);

        if (zType == ZombieType.RangeThrower)
        {
            StartCoroutine (RangeThrowerAttackAnimation ());
        }
        else if (zType == ZombieType.Thrower)
        {
            StartCoroutine (ThrowerAttackAnimation ());
        }
        else if (zType == ZombieType.WalkThrower)
        {
            StartCoroutine (WalkThrowerAttackAnimation ());
        }
        else if (zType == ZombieType.RunThrower)
        {
            StartCoroutine (RunThrowerAttackAnimation ());
        }
        else if (zType == ZombieType.Hitter)
        {
            StartCoroutine (HitterAttackAnimation ());
        }
        else if (zType == ZombieType.SuddenHitter)
        {
            StartCoroutine (SuddenHittersAttackAnimation ());
        }
        else if (zType == ZombieType.Boss)
        {
            StartCoroutine (BossAttackAnimation ());
        }
    }

    IEnumerator BossAttackAnimation ()
    {
        // Para la lógica de randomizar las animaciones en el estado de idle
        int moveValue = 0;
        int tauntValue = 0;

        // The boss acts only in Base.Idle, where it picks an attack value from 0 to 119 and a
        // taunt value from -900 to 19. Taunt fires only for values 1 to 19, which is 19 of 920
        // possible values.
        while ( lifePoints > 0 )
        {
            // Está en idle, y relanzamos una acción
            zmbAnimState = zmbAnim.GetCurrentAnimatorStateInfo (0);

            if (zmbAnimState.fullPathHash == idleHash)
            {
                moveValue = Random.Range(0, 120);
                tauntValue = Random.Range(-900, 20);

                if (tauntValue > 0)
                {
                    zmbAnim.SetTrigger("Taunt");
                }

                zmbAnim.SetInteger(attackTypeValue, moveValue);
                zmbAnim.SetInteger(tauntValueHash, tauntValue);
                zmbAnim.SetTrigger(attackTriggerHash);

            }
            yield return new WaitForSeconds (Random.Range (attackMinWaitTime, attackMaxWaitTime));
        }

        yield return new WaitForEndOfFrame();
    }

    IEnumerator RangeThrowerAttackAnimation ()
    {

        // One check happens per random wait, and the attack is triggered only when layer 0 is in
        // the crouched idle state, so nothing is triggered while another state plays.
        while ( lifePoints > 0 )
        {
            // Está en idle, y relanzamos una acción

            zmbAnimState = zmbAnim.GetCurrentAnimatorStateInfo (0);

            if (zmbAnimState.fullPathHash == crouchedIdleHash)
            {
                zmbAnim.SetTrigger (attackTriggerHash);
            }

            yield return new WaitForSeconds (Random.Range (attackMinWaitTime, attackMaxWaitTime));
        }

        // Leaving the loop means life reached 0 or below, so the death sequence starts here.
        IsDeathMethod ();

        yield return new WaitForEndOfFrame ();

    }

    
    IEnumerator ThrowerAttackAnimation ()
    {
        int moveValue = 0;

        while ( lifePoints > 0 )
        {
            // Está en idle, y relanzamos una acción
            zmbAnimState = zmbAnim.GetCurrentAnimatorStateInfo (0);
            zmbAnim.SetInteger ( throwTypeValueHash , Random.Range ( 0 , 100));
        
            if (zmbAnimState.fullPathHash == crouchedIdleHash)
            {
                zmbAnim.SetTrigger (attackTriggerHash);
            }
            yield return new WaitForSeconds (Random.Range (attackMinWaitTime, attackMaxWaitTime));
        }

        IsDeathMethod ();

        yield return new WaitForEndOfFrame ();
    }

    IEnumerator WalkThrowerAttackAnimation ()
    {
        int moveValue = 0;

        while ( lifePoints > 0 )
        {
            // Está en idle, y relanzamos una acción
            zmbAnimState = zmbAnim.GetCurrentAnimatorStateInfo (0);
            
            if (zmbAnimState.fullPathHash == idleHash)
            {

                // The first attack uses value 0; later attacks use a random 0 to 99 drawn after
                // each wait.
                zmbAnim.SetInteger ( throwTypeValueHash , moveValue);
                zmbAnim.SetTrigger (attackTriggerHash);

            }
            yield return new WaitForSeconds (Random.Range (attackMinWaitTime, attackMaxWaitTime));
            moveValue = Random.Range ( 0 , 100);
        }

        IsDeathMethod ();
        yield return new WaitForEndOfFrame ();
    }

    IEnumerator RunThrowerAttackAnimation ()
    {

        while ( lifePoints > 0 )
        {
            // Está en idle, y relanzamos una acción

            zmbAnimState = zmbAnim.GetCurrentAnimatorStateInfo (0);

            if (zmbAnimState.fullPathHash == idleHash)
            {
                zmbAnim.SetTrigger (attackTriggerHash);
            }

            yield return new WaitForSeconds (Random.Range (attackMinWaitTime, attackMaxWaitTime));
        }

        IsDeathMethod ();
        yield return new WaitForEndOfFrame ();

    }
    
    IEnumerator HitterAttackAnimation ()
    {
        int moveValue = 0;

        while ( lifePoints > 0 )
        {
            // Está en idle, y relanzamos una acción
            zmbAnimState = zmbAnim.GetCurrentAnimatorStateInfo (0);
            
            if (zmbAnimState.fullPathHash == idleHash)
            {
                // As with WalkThrower, the first attack value is 0 and later ones range from 0 to
                // 89.
                zmbAnim.SetInteger ( hitterMovement , moveValue);
                zmbAnim.SetTrigger (attackTriggerHash);
            }

            yield return new WaitForSeconds (Random.Range (attackMinWaitTime, attackMaxWaitTime));
            moveValue = Random.Range ( 0 , 90);
        }

        IsDeathMethod ();
        yield return new WaitForEndOfFrame ();

    }
    

    IEnumerator SuddenHittersAttackAnimation ()
    {
        while ( lifePoints > 0 )
        {
            // Está en idle, y relanzamos una acción
            zmbAnimState = zmbAnim.GetCurrentAnimatorStateInfo (0);

            if (zmbAnimState.fullPathHash == crouchedIdleHash)
            {
                zmbAnim.SetTrigger (attackTriggerHash);
            }

            yield return new WaitForSeconds (Random.Range (attackMinWaitTime, attackMaxWaitTime));
        }

        IsDeathMethod ();
        yield return new WaitForEndOfFrame ();
    }

    
    void ActivateShotFX ()
    {
        // Seleccioné el valor del sonido por prueba y error, parecieron los mejores
        // Para que espacie los disparos de forma no predictible

        int myRandomFxValue = Random.Range( 0 , 1000);
    
        EventManager.OnZombieShotEvent ( gameObject );

        if (myRandomFxValue > 250)
        {

            return;
        }
        
        // The alert is shown only if the warning is not already enabled, but damage is scheduled
        // either way.
        if (! GameUI.instance.warningAlert.enabled ) {
            
            GameUI.instance.ShowShotAlert ();
        }

        // Damage reaches the player half a second later, through AttackEventLauncher.
        Invoke ("AttackEventLauncher" , .5f);

    }

    void AttackEventLauncher ()
    {
        EventManager.OnZombieAttacksEvent ( zmbDamage );   
    }

    int AttackTrigger ( )
    {
        int myTriggerValue = 0;

        // De momento esta linea es inutil, va jugando con las posibilidades de 0 a 1000
        myTriggerValue = Random.Range ( 0 , 1000);

        // Every listed type returns attackTriggerHash; None leaves the previous valueTriggerHash
        // in place.
        switch (zType)
        {
            case ZombieType.Boss:
                valueTriggerHash = attackTriggerHash;
                break;

            case ZombieType.RangeThrower:
                valueTriggerHash = attackTriggerHash;
                break;

            case ZombieType.Thrower:
                valueTriggerHash = attackTriggerHash;
                break;

            case ZombieType.WalkThrower:
                valueTriggerHash = attackTriggerHash;
                break;

            case ZombieType.RunThrower:
                valueTriggerHash = attackTriggerHash;
                break;
            
            case ZombieType.Hitter:
                valueTriggerHash = attackTriggerHash;
                break;

            case ZombieType.SuddenHitter:
                valueTriggerHash = attackTriggerHash;
                break;
        }

        return valueTriggerHash;
    }

    private void DeactivateCols ()
    {
        foreach (CollidersEvents col in thisObjectCols)
        {
            // Each CollidersEvents object must carry a Collider, since the result of GetComponent
            // is used directly.
            col.gameObject.GetComponent <Collider > ().enabled = false;
        }

    }

    private void ThrowEvent ()
    {
        // Only zombies that had a child under RightHand at Start can throw.
        if (weaponPrefab == null)
        {
            return;
        }
        
        // Se lanza hacia el player
        Vector3 throwVector = playerTr.position - rightHandTr.position;
        // Normalizado
        throwVector.Normalize ();

        // The copy is made from the held object, so that object needs AutoRotation and Rigidbody
        // components; the held original stays in the hand.
        GameObject thrownObject = Instantiate ( weaponPrefab , rightHandTr.position , Quaternion.identity ) as GameObject;
        thrownObject.transform.position = rightHandTr.position;
        thrownObject.transform.localRotation = weaponPrefab.transform.localRotation;

        // Autorotación al caer, activar el script que lo lleva
        thrownObject.GetComponent <AutoRotation > ().enabled = true;

        thrownObject.GetComponent <Rigidbody > ().isKinematic = false;
        // The force is applied once along the unit direction toward the player, with a magnitude
        // of 600 in the default force mode.
        thrownObject.GetComponent <Rigidbody > ().AddForce (throwVector * 600);
    }


    public void EndOfAttackAnim ()
    {
        AttackTime ();
    }

    private void BossScreamEvent (float screamDamage)
    {
        sndHitted.PlayOneShot ( bossRoarClip );
        // The roar damages the player by the amount passed in, through the same event used by
        // regular attacks.
        EventManager.OnZombieAttacksEvent ( screamDamage ); 

    }

    private void DisableDamage ( int activate )
    {
        // Clears any pending Damage trigger; an argument of 0 sets isTaunting, and any other value
        // clears it.
        zmbAnim.ResetTrigger (damageTriggerHash);
        isTaunting = (activate == 0) ? true : false;
    }
}
