/*
 * Drives the metal character's attack and power-up on top of Controlls, timed by events raised
 * from the MetalView animation. Attack and DoAction only set a busy flag and start an animation.
 * The animation later calls startAttack, endAttack and endPower, which apply hits and clear the
 * flags. While either flag is set, OnUpdate blocks input and leaves the running animation alone.
 * Hits on living characters add power, and DoAction spends 100 of it on a power-up.
 */
using UnityEngine;

public class MetalControlls : Controlls
{
    protected bool attacking = false;
    protected bool powerupping = false;
    /// <summary>
    /// Charge for the power-up, raised in startAttack and reduced by 100 in DoAction; SceneManager
    /// shows it rounded to a whole number.
    /// </summary>
    public float power = 0;

    public AudioClip attackSound, powerupSound;
    protected AudioSource audioSource;

	// Use this for initialization
	void Start () {
        invertedSprite = true;
        // Without these subscriptions the busy flags would never clear, since endAttack and
        // endPower are only reached through the animation events.
        GetComponentInChildren<Animations.MetalView>().metal.OnAttackEndHandler += endAttack;
        GetComponentInChildren<Animations.MetalView>().metal.OnPowerEndHandler += endPower;
        GetComponentInChildren<Animations.MetalView>().metal.OnAttackStartHandler += startAttack;
        audioSource = GetComponent<AudioSource>();
    }

    protected override void Attack()
    {
        attacking = true;
        GetComponentInChildren<Animations.MetalView>().SetAnimation(Animations.MetalView.AnimStates.ATTACK, 1);
    }
    protected override void DoAction()
    {
        // Below 100 nothing happens: no sound, no charge spent and no animation.
        if (power >= 100)
        {
            audioSource.clip = powerupSound;
            audioSource.Play();

            power -= 100;
            
            powerupping = true;
            GetComponentInChildren<Animations.MetalView>().SetAnimation(Animations.MetalView.AnimStates.POWER, 1);
        }
    }
    protected override void OnUpdate()
    {
        // ignoreInput is cleared only when both flags are false, so movement and new commands stay
        // locked until the matching end event arrives.
        ignoreInput = attacking || powerupping;

        if (attacking || powerupping)
            return;

        if (velocity.x != 0 || velocity.y != 0)
        {
            GetComponentInChildren<Animations.MetalView>().SetAnimation(Animations.MetalView.AnimStates.WALK, movementSpeed / 5 * 2);
        }
        else
        {
            GetComponentInChildren<Animations.MetalView>().SetAnimation(Animations.MetalView.AnimStates.IDLE, 1);
        }
    }

    protected void startAttack()
    {
        audioSource.clip = attackSound;
        audioSource.Play();

        IAttackable playerAttacked = null;
        float damages = 0;
        foreach (var o in GetComponentInChildren<WeaponHitbox>().objects)
        {
            if (o == null)
                continue;
            IAttackable attackable = o.GetComponent<IAttackable>();

            // An object on the Player layer is only remembered here and is hit after power is
            // counted, so it never adds to damages.
            if (o.layer == LayerMask.NameToLayer("Player"))
            {
                playerAttacked = attackable;
            }
            else if (attackable != null)
            {
                // Aliveness is read before OnAttack, so a character killed by this hit still
                // counts.
                if (o.GetComponent<Character>() && o.GetComponent<Character>().isAlive)
                    damages++;

                attackable.OnAttack();
            }
        }

        // The bonus grows by a tenth for each extra living target: one target gives 10, three give
        // 3 * 10 * 1.2 = 36, and none gives 0.
        power += damages * 10 * (1 +((damages - 1) * 0.1f));
        if (playerAttacked != null)
            playerAttacked.OnAttack();
    }
    protected void endAttack()
    {
        attacking = false;
    }
    protected void endPower()
    {
        powerupping = false;
    }
}
