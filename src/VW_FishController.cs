/*
 * Drives the player fish through a state machine fed by notifications from the shared center. A
 * game reset restores its pose and, after a two-second start-up, turns gravity on and lets screen
 * clicks push it upward. Touching a peak while swimming starts a death routine that moves it to a
 * bobbing height and flips it, and two seconds later posts on_game_dead. Sound cues and start-up
 * events are posted back through the same center, while FixedUpdate caps the rigidbody speed.
 */
using UnityEngine;
using System.Collections;

public class VW_FishController : MonoBehaviour
{
    public float Force = 20000;
    public Rigidbody Fish;
    public float maxSpeed = 10;
    /// <summary>
    /// Used three ways: the height the dead fish bobs around, its vertical speed per second while
    /// moving there, and, halved, the height it is reset to.
    /// </summary>
    public float deathHeight = 21;
    public float timeAfterDeath = 2;

    private float deadHeght = 20;
    private float deadZRotation = 180;

    private Transform thisTransform;
    private Animator thisAnimator;
    private Rigidbody thisRigidBody;

    bool dead = false;
    int bDeadHash;

    private float _timeSinceDeath = 0;
    private VW_NotificationCenter _notificationCenter;
    private VW_Consts.ControllerState ControllerState;

    // Use this for initialization
    void Start()
    {
        thisTransform =  Fish.transform;
        thisAnimator = Fish.GetComponentInChildren<Animator>();
        _notificationCenter = VW_NotificationCenter.DefaultCenter();

        _notificationCenter.AddObserver(this, VW_Consts.on_screen_click);
        _notificationCenter.AddObserver(this, VW_Consts.on_peak_touch);
        _notificationCenter.AddObserver(this,VW_Consts.on_game_reset);
        _notificationCenter.AddObserver(this, VW_Consts.on_game_end_pause);

        bDeadHash = Animator.StringToHash(VW_Consts.ac_dead_b);
        // Starting in None means clicks and peak touches are ignored until a game reset runs the
        // restore and start-up sequence.
        ControllerState = VW_Consts.ControllerState.None;

        Fish.useGravity = false;
    }

    void FixedUpdate()
    {
        // Clamping every physics step also keeps the vertical speed that ApplyForce reads within
        // plus or minus maxSpeed.
        if (Fish.velocity.magnitude > maxSpeed)
        {
            Fish.velocity = Fish.velocity.normalized*maxSpeed;
        }
    }

    public void on_screen_click(VW_Notification notification)
    {
        if (ControllerState == VW_Consts.ControllerState.Swimming)
        {
            ApplyForce(1);
        }
    }


    public void on_peak_touch(VW_Notification notification)
    {
        if (ControllerState == VW_Consts.ControllerState.Swimming)
        {
            ControllerState = VW_Consts.ControllerState.Dead;
            // Gravity goes off so the fish does not fall while Dying positions it by hand.
            Fish.useGravity = false;

            StartCoroutine(Dying());
            // Both coroutines run side by side: Dying animates while the state stays Dead, and the
            // score notification follows two seconds later.
            StartCoroutine(ShowScore(2));
        }
       
    }

    public void on_game_reset(VW_Notification notification)
    {
        // Leaving Dead here ends the Dying loop on its next frame.
        ControllerState = VW_Consts.ControllerState.Restoring;
        Fish.useGravity = false;
        StartCoroutine(RestoreFish());
    }

    public void on_game_end_pause(VW_Notification notification)
    {
        ControllerState = VW_Consts.ControllerState.None;
        Debug.Log("gameEnd");
    }

    void ApplyForce(float newRatio)
    {
        // Shifts vertical speed into 0 to 2*maxSpeed, so the ratio falls from 1 when falling at
        // full speed to 0 when rising at full speed; with maxSpeed 10 and a y speed of 0, newValue
        // is 10, the ratio 0.5, giving half of Force.
        float newValue = Mathf.Clamp(Fish.velocity.y,-maxSpeed,maxSpeed) + maxSpeed;

        float ratio = 1 - Mathf.Clamp01(newValue/(maxSpeed + maxSpeed));

        Fish.AddForce(Vector3.up*Force*ratio*newRatio);

       _notificationCenter.PostNotification(this, VW_Consts.sfx_bubble);
    }

    IEnumerator Dying()
    {
        _notificationCenter.PostNotification(this, VW_Consts.sfx_hit);
        
        yield return new WaitForSeconds(0.1f);

        _notificationCenter.PostNotification(this, VW_Consts.sfx_dead);

        float rotationDone = 0;
        float currentRotation = 0;
        float sinus = 0;

        thisAnimator.SetBool(bDeadHash, true);

        // Runs once per frame until a reset changes the state.
        while (ControllerState == VW_Consts.ControllerState.Dead)
        {
            _timeSinceDeath += Time.deltaTime;


            // The target height swings between deathHeight-1 and deathHeight+1 over time.
            sinus = Mathf.Sin(Time.timeSinceLevelLoad);

            // Outside a 0.2 band the fish moves toward the target at deathHeight units per second;
            // inside it, the fish is placed exactly on the target.
            if (Mathf.Abs(thisTransform.position.y - (deathHeight + sinus)) > 0.2)
            {
                if (thisTransform.position.y > deathHeight + sinus)
                {
                    thisTransform.position = new Vector3(thisTransform.position.x,
                        thisTransform.position.y - deathHeight*Time.deltaTime, thisTransform.position.z);
                }

                if (thisTransform.position.y < deathHeight + sinus)
                {
                    thisTransform.position = new Vector3(thisTransform.position.x,
                        thisTransform.position.y + deathHeight*Time.deltaTime, thisTransform.position.z);
                }
            }
            else
            {
                thisTransform.position = new Vector3(thisTransform.position.x,
                    deathHeight + sinus, thisTransform.position.z);
            }

            // Turns 180 degrees per second about the world X axis, stopping after about one
            // second.
            if (rotationDone < 180)
            {
                currentRotation = 180*Time.deltaTime;
                rotationDone += currentRotation;

                thisTransform.Rotate(-currentRotation, 0, 0, Space.World);
            }
            yield return null;
        }
        yield break;
    }

    IEnumerator ShowScore(float delay)
    {
        yield return new WaitForSeconds(delay);

        _notificationCenter.PostNotification(this, VW_Consts.on_game_dead);
        
        ControllerState = VW_Consts.ControllerState.Dead;
        yield break;
    }
    
    IEnumerator RestoreFish()
    {
        // Waiting a frame lets a running Dying loop see the changed state and stop before the pose
        // is reset.
        yield return null;

        thisTransform.rotation = Quaternion.identity;

        // With the default deathHeight of 21, the fish restarts at a height of 10.5.
        thisTransform.position = new Vector3(thisTransform.position.x, deathHeight*0.5f, thisTransform.position.z);
        Fish.velocity = Vector3.zero;

        thisAnimator.SetBool(bDeadHash, false);

        StartCoroutine(StartUpFish(2));
        yield break;
    }

    IEnumerator StartUpFish(float delay)
    {
        ControllerState = VW_Consts.ControllerState.StartingUp;
        _notificationCenter.PostNotification(this, VW_Consts.on_game_startup);

        yield return new WaitForSeconds(delay);

        // Only moves on to Swimming if nothing changed the state during the delay, such as an end
        // of pause setting None.
        if (ControllerState == VW_Consts.ControllerState.StartingUp)
        {
            ControllerState = VW_Consts.ControllerState.Swimming;
            Fish.useGravity = true;
        }

        yield break;
    }

}
