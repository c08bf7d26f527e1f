/*
 * Offers two event systems. The first is a string-keyed map of UnityEvents on a scene singleton,
 * which the instance getter finds and initialises on first use. The second is a set of static C#
 * events, each raised by a static helper that does nothing when it has no subscribers. The static
 * events are not tied to any instance, so subscribers must remove their handlers themselves, as
 * FireArms does in OnDestroy.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using RaycastHit = UnityEngine.RaycastHit;

public class EventManager : MonoBehaviour
{

    /// <summary>
    /// One UnityEvent per event name, holding every listener registered under that name.
    /// </summary>
    private Dictionary<string, UnityEvent> eventDictionary;

    private static EventManager eventManager;

    #region delegados múltiples - Multiple delegates


    public delegate void WeaponSelectedHandler(Weapon weapon);
    public static event WeaponSelectedHandler OnWeaponSelected;

    public delegate void ShotHandler(GameObject go, float dist);
    public static event ShotHandler OnShot;

    public delegate void ZombieDefeatedHandler(Zombie zmb);
    public static event ZombieDefeatedHandler OnZombieDies;

    public delegate void ZombieAttackHandler(float zmbDamage);
    public static event ZombieAttackHandler OnZombieAttacks;

    public delegate void CameraAnimationOnHandler(Transform nextPoint);
    public static event CameraAnimationOnHandler CameraAnimationOn;

    public delegate void EnemyDetectedHandler(RaycastHit hit);
    public static event EnemyDetectedHandler OnEnemyDetectedEvent;

    public delegate void ZombieFireEvent(GameObject zmb);
    public static event ZombieFireEvent OnZombieShot;


    #endregion

    /// <summary>
    /// If no EventManager is in the scene, this logs an error and returns null, and the static
    /// helpers that read eventDictionary through it then throw.
    /// </summary>
    public static EventManager instance
    {
        get
        {
            // Unity's overloaded null test also treats a destroyed manager as missing, so the
            // scene is searched again.
            if (!eventManager){
                eventManager = FindObjectOfType(typeof(EventManager)) as EventManager;

                if (!eventManager){
                    Debug.LogError("There needs to be one active EventManger script on a GameObject in your scene.");
                }
                else{
                    eventManager.Init();
                }
            }

            return eventManager;
        }
    }

    /// <summary>
    /// An existing dictionary is kept, so calling Init again does not drop registered listeners.
    /// </summary>
    void Init()
    {
        eventManager = this;
        if (eventDictionary == null){
            eventDictionary = new Dictionary<string, UnityEvent>();
        }
    }

    public static void StartListening(string eventName, UnityAction listener)
    {
        UnityEvent thisEvent = null;
        // The first StartListening for a name creates its UnityEvent, so two calls with
        // "FireArmFX" leave one event with two listeners.
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent)){
            thisEvent.AddListener(listener);
        } else {
            thisEvent = new UnityEvent();
            thisEvent.AddListener(listener);
            instance.eventDictionary.Add(eventName, thisEvent);
        }
    }
            
    public static void StopListening(string eventName, UnityAction listener)
    {
        // Reads the cached field rather than the instance property, so unsubscribing never starts
        // a scene search or logs the missing-manager error.
        if (eventManager == null) {
            return;
        }
        
        UnityEvent thisEvent = null;
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent)){
            thisEvent.RemoveListener(listener);
        }
    }

    public static void TriggerEvent(string  eventName)
    {
        UnityEvent thisEvent = null;
        // A name with no registered listeners is ignored silently.
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent)){
            thisEvent.Invoke();
        }
    }
    

    #region Invoke Delegates

    public static void OnWeaponSelectedEvent(Weapon currentWeapon)
    {
        // The null check makes raising an event with no subscribers a no-op instead of a
        // NullReferenceException.
        if(OnWeaponSelected != null){
            OnWeaponSelected(currentWeapon);
        }
    }

    public static void ShotEvent(GameObject go, float dist)
    {
        if(OnShot != null)
        {
            OnShot(go, dist);
        }
    }

    public static void OnZombieDiesEvent(Zombie zmb)
    {
        if(OnZombieDies != null)
        {
            OnZombieDies(zmb);
        }
    }

    public static void OnZombieAttacksEvent(float zmbDamage)
    {
        if(OnZombieAttacks != null)
        {
            OnZombieAttacks(zmbDamage);
        }
    }

    public static void CameraAnimationOnEvent(Transform _np)
    {
        if(CameraAnimationOn != null)
        {
            CameraAnimationOn(_np);
        }
    }


    public static void EnemyDetectedEvent(RaycastHit hit)
    {
        if(OnEnemyDetectedEvent != null)
        {
            OnEnemyDetectedEvent(hit);
        }
    }

    public static void OnZombieShotEvent(GameObject zmb)
    {
        if(OnZombieShot != null)
        {
            OnZombieShot(zmb);
        }
    }





    #endregion



}
