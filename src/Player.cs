/*
 * Drives a character controller each frame from the input fields I_MoveDir, I_Fire and I_Walk,
 * using a state machine over State. Update adds up a velocity in delta from the current state's
 * branch, then applies it with CharacterController.Move. It stores isGrounded in OnGround, which
 * the next frame's Falling and Running checks read. Start must run before Update, because it
 * caches the controller, the first child Animation and the ShootRoot components. BulletHit and
 * AlertTrigger change health, state and the alert timer, and AlertTimeout is shared by the Update
 * countdown and the OnGUI label.
 */
using System;
using UnityEngine;

[Serializable]
public class Player : MonoBehaviour
{
    public AudioClip FootTurnSfx;

    public AudioClip FootFinalSfx;

    public AudioClip ClothSfx;

    public AudioClip ClothReversedSfx;

    public AudioClip HurtSfx;

    public AudioClip DeathSfx;

    public GameObject MusicController;

    public float Health;

    /// <summary>
    /// Facing vector, normalized in Start. Running and Shooting turn it toward the input, and
    /// WallHug sets it to the wall normal.
    /// </summary>
    public Vector3 Direction = new Vector3(1f, 0f, 0f);

    private CharacterController CharCtrl;

    private Animation SubAnim;

    private Quaternion Rotation;

    [HideInInspector]
    public Vector2 I_MoveDir = new Vector2(0f, 0f);

    [HideInInspector]
    public bool I_Fire;

    [HideInInspector]
    public bool I_Walk;

    [HideInInspector]
    public float C_HitTimeout = 0.1f;

    private Vector3 MoveDir;

    [HideInInspector]
    public Vector3 WallHugDir;

    public EPlayerState State = EPlayerState.Standing;

    /// <summary>
    /// Grounded flag from the previous frame's Move, so state checks lag one frame behind the
    /// physics.
    /// </summary>
    private bool OnGround;

    private float AlertTimeout;

    private float LandTimeout;

    private float FallSpeed;

    private Component[] ShootComponents;

    private float ShootTimeout;

    private float HitTimeout;

    [HideInInspector]
    public GUIStyle AlertGUIStyle = new GUIStyle();

    public Font AlertGUIFont;

    /// <summary>
    /// Restricts the clip to the Belly bone and its children and puts it on layer 10 at full
    /// weight, so the rifle pose overlays whatever base-layer clip the legs play.
    /// </summary>
    public virtual void MakeWeaponAnimLayered(string anim)
    {
        SubAnim[anim].AddMixingTransform(transform.Find("player/Armature/Base/Belly"));
        SubAnim[anim].layer = 10;
        SubAnim[anim].enabled = true;
        SubAnim[anim].weight = 1f;
    }

    public virtual void SetShootMode(bool shoot)
    {
        foreach (Component i in ShootComponents)
            i.gameObject.SetActive(shoot);
    }

    public virtual void Start()
    {
        Direction.Normalize();
        CharCtrl = (CharacterController)GetComponent(typeof(CharacterController));
        // Takes the first Animation component found on this object or its children.
        SubAnim = (GetComponentsInChildren(typeof(Animation))[0] as Animation);
        Rotation = gameObject.transform.rotation;
        AlertGUIStyle.font = AlertGUIFont;
        AlertGUIStyle.alignment = TextAnchor.MiddleCenter;
        MakeWeaponAnimLayered("assaultRifle_fire");
        MakeWeaponAnimLayered("assaultRifle_hold");
        SubAnim["assaultRifle_fire"].speed = 4f;
        SubAnim["assaultRifle_hold"].speed = 0.1f;
        // Starts in the idle rifle pose, with the ShootRoot objects deactivated just below until
        // firing begins.
        SubAnim.CrossFade("assaultRifle_hold", 0.2f);
        ShootComponents = GetComponentsInChildren(typeof(ShootRoot));
        SetShootMode(false);
    }

    /// <summary>
    /// Returns true only when it switched state, so the caller breaks out of its branch. Firing is
    /// checked first and takes priority over wall hugging.
    /// </summary>
    public virtual bool CommonStandRunChecks()
    {
        if (I_Fire)
        {
            State = EPlayerState.Shooting;
            SubAnim.CrossFade("stand", 0.2f);
            SubAnim.CrossFade("assaultRifle_fire", 0.1f);
            // Shooting activates the ShootRoot objects only once this timer runs out, so the first
            // activation comes about 0.1 s after fire is pressed.
            ShootTimeout = 0.1f;
            Agent.PlayClipAt(ClothSfx, transform.position);
            return true;
        }
        else
        {
            RaycastHit hit = new RaycastHit();
            // Offset perpendicular to MoveDir in the horizontal plane. For example, MoveDir
            // (1,0,0) gives (0,0,-0.02), so the two rays run 0.04 apart.
            var offset = new Vector3(MoveDir.z, MoveDir.y, -MoveDir.x) * 0.02f;
            if (Physics.Raycast(new Ray(transform.position - offset, MoveDir.normalized), out hit, 0.3f))
            {
                // Both parallel rays must hit within 0.3, so a surface is hugged only if it spans
                // both rays.
                if (Physics.Raycast(new Ray(transform.position + offset, MoveDir.normalized), out hit, 0.3f))
                {
                    WallHugDir = hit.normal;
                    // Uses the second ray's hit to place the character 0.1 off the surface,
                    // matching the distance WallHug keeps.
                    transform.position = hit.point + hit.normal * 0.1f;
                    State = EPlayerState.WallHug;
                    SubAnim.CrossFade("wall_stand", 0.2f);
                    Agent.PlayClipAt(ClothSfx, transform.position);
                    return true;
                }
            }
            return false;
        }
    }

    public virtual void Kill()
    {
        SubAnim.CrossFade("death", 0.2f);
        State = EPlayerState.Dead;
        // Turns off the rifle layers so the death clip is not overlaid by the rifle pose.
        SubAnim["assaultRifle_fire"].enabled = false;
        SubAnim["assaultRifle_hold"].enabled = false;
        Health = 0f;
        ((CharacterController)GetComponent(typeof(CharacterController))).enabled = false;
    }

    public virtual void BulletHit()
    {
        // Ignores hits once dead or while the hit timer is still running.
        if (Health <= 0 || !(HitTimeout <= 0))
        {
            return;
        }

        SubAnim.CrossFade("hurt", 0.1f);
        LandTimeout = 0.1f;
        HitTimeout = C_HitTimeout;
        // Reuses Landing as a short stun. After LandTimeout runs out, Landing returns to Standing.
        State = EPlayerState.Landing;
        // Each accepted hit costs 5. For example, Health 12 goes to 7, then 2, then -3, and the
        // third hit calls Kill.
        Health -= 5;

        if (Health <= 0)
        {
            Kill();
        }
    }

    public virtual void AlertTrigger()
    {
        // Each call restarts the 15-second timer and sends Alert again.
        AlertTimeout = 15;
        if (MusicController != null)
        {
            MusicController.SendMessage("Alert");
        }
    }

    public virtual void Update()
    {
        Vector3 prevMoveDir = MoveDir;
        MoveDir = new Vector3(I_MoveDir.x, 0, I_MoveDir.y);
        // Turn and stop footsteps play only when the input changes while Standing or Shooting.
        if (MoveDir != prevMoveDir)
        {
            if (State == EPlayerState.Standing || State == EPlayerState.Shooting)
            {
                if (MoveDir != Vector3.zero)
                {
                    Agent.PlayClipAt(FootTurnSfx, transform.position);
                }
                else
                {
                    Agent.PlayClipAt(FootFinalSfx, transform.position);
                }
            }
        }

        Vector3 delta = Vector3.zero;
        if (!(HitTimeout <= 0))
        {
            HitTimeout -= Time.deltaTime;
        }

        // Single-pass loop: the final break makes it run once, and the earlier breaks skip the
        // rest of a branch after a state change.
        while (true)
        {
            if (State == EPlayerState.Dead)
            {
                // A constant downward speed of 6 keeps the controller pressed to the ground, so
                // isGrounded stays true.
                delta += new Vector3(0f, -6, 0f);
            }
            else if (State == EPlayerState.Standing)
            {
                delta += new Vector3(0f, -6, 0f);
                // Input of magnitude 0.1 or less is treated as no movement. Direction snaps
                // straight to the input when running starts.
                if (!(MoveDir.magnitude <= 0.1f))
                {
                    Direction = MoveDir.normalized;
                    State = EPlayerState.Running;
                    SubAnim.CrossFade("run", 0.2f);
                    break;
                }
                if (CommonStandRunChecks())
                {
                    break;
                }
            }
            else if (State == EPlayerState.Falling)
            {
                // Falls with an acceleration of 20 units/s². For example, after 0.5 s FallSpeed is
                // about 10.
                FallSpeed += 20 * Time.deltaTime;
                delta += new Vector3(0f, -FallSpeed, 0f);
                if (OnGround)
                {
                    State = EPlayerState.Landing;
                    LandTimeout = 0.1f;
                    SubAnim.CrossFade("land", 0.01f);
                    Agent.PlayClipAt(FootFinalSfx, transform.position);
                    break;
                }
            }
            else if (State == EPlayerState.Landing)
            {
                LandTimeout -= Time.deltaTime;
                if (!(LandTimeout > 0))
                {
                    SubAnim.CrossFade("stand", 0.2f);
                    State = EPlayerState.Standing;
                    break;
                }
            }
            else if (State == EPlayerState.Running)
            {
                // Full input (0.9 or more) uses the unit facing vector, giving exactly 4, or 1.5
                // when walking. Partial input scales by its own length. For example, 0.6 gives 2.4
                // and the run clip, and 0.4 gives 1.6 and the walk clip. Walking never reaches 2.
                Vector3 runVelocity = ((MoveDir.magnitude >= 0.9f) ? Direction : MoveDir) * ((!I_Walk) ? 4f : 1.5f);
                if (!(runVelocity.magnitude >= 2f))
                {
                    SubAnim.CrossFade("walk", 0.2f);
                }
                else
                {
                    SubAnim.CrossFade("run", 0.2f);
                }

                // Turns at up to 2π radians per second, one full turn a second. A max magnitude
                // change of 0 keeps Direction unit length.
                Direction = Vector3.RotateTowards(Direction, MoveDir.normalized, Time.deltaTime * Mathf.PI * 2f, 0f);
                Rotation = Quaternion.LookRotation(Direction);
                delta += runVelocity;
                // runVelocity is already in delta, so the frame that switches to Falling still
                // moves horizontally.
                if (!OnGround)
                {
                    State = EPlayerState.Falling;
                    FallSpeed = 0f;
                    SubAnim.CrossFade("falling", 0.2f);
                    break;
                }
                if (!(MoveDir.magnitude > 0.1f))
                {
                    State = EPlayerState.Standing;
                    SubAnim.CrossFade("stand", 0.2f);
                    break;
                }

                if (CommonStandRunChecks())
                {
                    break;
                }

                // Gravity is added only when Running stays in Running for this frame.
                delta += new Vector3(0f, -6, 0f);
            }
            else if (State == EPlayerState.WallHug)
            {
                Direction = WallHugDir;
                Rotation = Quaternion.LookRotation(Direction);
                RaycastHit hit = new RaycastHit();
                // Casts from 0.1 off the wall back toward it and re-snaps each frame, so the
                // character follows the surface while sliding.
                if (Physics.Raycast(new Ray(transform.position + WallHugDir * 0.1f, -WallHugDir), out hit, 0.3f))
                {
                    transform.position = hit.point + WallHugDir * 0.1f;
                }
                float dot = Vector3.Dot(MoveDir, WallHugDir);
                // Hugging continues only while the input pushes into the wall within about 45°.
                // MoveDir is not normalized, so input shorter than 0.71 always releases. For
                // example, MoveDir (0,0,-1) against normal (0,0,1) gives a dot of -1, and the hug
                // continues.
                if (!(dot <= -0.71f))
                {
                    transform.position = transform.position + WallHugDir * 0.1f;
                    State = EPlayerState.Standing;
                }
                else
                {
                    // Tangent along the wall: the normal turned 90° about the vertical axis.
                    Vector3 newDirection = new Vector3(WallHugDir.z, WallHugDir.y, -WallHugDir.x);
                    Vector3 dirProj = Vector3.Dot(newDirection, MoveDir) * newDirection; // projection of the movement vector onto the wall
                    float sign = Mathf.Sign(Vector3.Dot(newDirection, MoveDir.normalized));
                    Vector3 oriented = sign * newDirection; // normalized direction of the projected move vector
                    // Slides only if the tangent part of the input exceeds 0.1 and a diagonal ray
                    // from just ahead still finds wall within 0.3. This stops the character at the
                    // wall's edge.
                    if (!(dirProj.magnitude <= 0.1f) && Physics.Raycast(transform.position + oriented * 0.1f, (oriented - WallHugDir).normalized, 0.3f))
                    {
                        SubAnim.CrossFade((sign <= 0 ? "wall_right" : "wall_left"), 0.2f);
                        // Slides at 0.4 times the tangent input. WallHug adds no gravity.
                        delta += dirProj * 0.4f;
                    }
                    else
                    {
                        SubAnim.CrossFade("wall_stand", 0.2f);
                    }
                }
            }
            else if (State == EPlayerState.Shooting)
            {
                // While shooting, the character can turn toward the input but adds no horizontal
                // movement.
                Direction = Vector3.RotateTowards(Direction, MoveDir.normalized, Time.deltaTime * Mathf.PI * 2f, 0f);
                Rotation = Quaternion.LookRotation(Direction);
                delta += new Vector3(0f, -6, 0f);
                if (!(ShootTimeout > 0))
                {
                    SetShootMode(true);
                    // While fire is held, the ShootRoot objects are reactivated about every 0.12
                    // s.
                    ShootTimeout = 0.12f;
                }
                else
                {
                    ShootTimeout -= Time.deltaTime;
                }

                if (!I_Fire)
                {
                    State = EPlayerState.Standing;
                    SetShootMode(false);
                    SubAnim.CrossFade("assaultRifle_hold", 0.2f);
                    Agent.PlayClipAt(ClothReversedSfx, transform.position);
                }
            }

            break;
        }

        // delta is a velocity, so it is scaled by the frame time here.
        CharCtrl.Move(delta * Time.deltaTime);
        OnGround = CharCtrl.isGrounded;
        // Eases the transform toward the target rotation at up to 1000 degrees per second.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, Rotation, Time.deltaTime * 1000f);
        if (!(AlertTimeout <= 0))
        {
            AlertTimeout -= Time.deltaTime;
            // AlertStopped is sent only on the frame the timer drops to zero or below.
            if (!(AlertTimeout > 0))
            {
                if (MusicController != null)
                {
                    MusicController.SendMessage("AlertStopped");
                }
            }
        }
    }

    public virtual void OnGUI()
    {
        int scrWidth = Screen.width;
        int scrHeight = Screen.height;
        // Sizes follow the smaller screen side. For example, 1920×1080 gives fontSize 108 and
        // padding 21, placing a 303×108 label at x=1596 in the top-right corner.
        int scrMinSize = Mathf.Min(scrWidth, scrHeight);
        int fontSize = scrMinSize / 10;
        int padding = scrMinSize / 50;
        if (!(AlertTimeout <= 0))
        {
            // Alpha pulses between 0.6 and 1.0 once per second.
            GUI.color = new Color(0.8f, 0.2f, 0.0f, Mathf.Sin(Time.time * Mathf.PI * 2f) * 0.2f + 0.8f);
            AlertGUIStyle.fontSize = fontSize;
            AlertGUIStyle.normal.textColor = GUI.color;
            GUI.Label(new Rect(scrWidth - fontSize * 3, padding, fontSize * 3 - padding, fontSize), "ALERT", AlertGUIStyle);
            GUI.color = Color.white;
        }
    }

    public void Action()
    {
        Debug.Log("Action");
    }
    public void Main()
    {
    }
}
