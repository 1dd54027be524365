/*
 * Player character that is driven by an external per-frame Tick call rather than Update. Trigger
 * callbacks collect touching enemies and traps into two lists. Tick reads those lists to apply
 * contact damage from moving enemies and poison damage in the battle state. Tick also reads the
 * move pad, spins the sprite and moves the camera with it. Reset needs the lists and animator that
 * Awake creates, so it must run after Awake. Hit is the one place life drops and death is
 * triggered.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour
{
    public int atk = 1;
    public float life;

    public float spinSpeed = 900f;
    public float moveSpeed = 1f;

    [HideInInspector]
    public float maxLife;
    public Transform localTrans;

    private SpriteRenderer spriteRenderer;
    private Animator animator;

    private List<Enemy> hitEnemies;
    private List<Trap> hitTraps;

    private bool affectSlow;
    private bool affectPoison = false;
    private bool bAlive;
    private float spinSound = 0;

	private bool isHit;
	[HideInInspector]
	public int index = 0;
    /// <summary>
    /// Base life depends on index: 0 gives 150, 1 gives 100, 2 gives 300, and any other index keeps
    /// the previous maxLife. It is then scaled by the MAX_HP item effect, so index 0 with a factor
    /// of 1.2 gives 180.
    /// </summary>
    public void Reset(Transform startPoint)
    {
        localTrans.position = startPoint.position;
        switch (index){
            case 0:
                maxLife = 150;
                break;

            case 1:
                maxLife = 100;
                break;

            case 2:
                maxLife = 300;
                break;
        }
        maxLife *= Singleton<ItemManager>.Instance.GetItemEffect(Item.TYPE.MAX_HP);
        life = maxLife;
        hitEnemies.Clear();
        animator.Play("move");
        bAlive = true;
    }

    void Awake()
    {
        localTrans = transform;
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
        hitEnemies = new List<Enemy>();
        hitTraps = new List<Trap>();
        // The saved character choice, defaulting to 0, decides base life at Reset and which
        // character ignores slow (1) or poison (2).
        index = SecurePlayerPrefs.GetInt("character", 0);
    }

    public void Tick()
    {
        if (!IsAlive()) return;
        // Cleared every tick so that, if Hit is not called this frame, the red tint is reset to
        // white at the end.
        isHit = false;
        if (Singleton<GameController>.Instance.movePad.direction.sqrMagnitude > 0)
        { Move(Singleton<GameController>.Instance.movePad.direction); }
        float spinDelta = spinSpeed * Singleton<ItemManager>.Instance.GetItemEffect(Item.TYPE.SPIN_SPEED) * Time.deltaTime;

        // Degrees spun are summed, and one turn sound plays per full turn, with the overshoot
        // discarded. At 900 degrees per second and 60 fps, each frame adds 15, so the sound plays
        // every 24 frames at pitch 900/900 = 1.
        spinSound += spinDelta;
        if (spinSound >= 360)
        {
			spinSound = 0;
			DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("PC_turn", 1f, spinSpeed / 900f);
        }

        localTrans.localRotation = Quaternion.Euler(0f, 0f, localTrans.localRotation.eulerAngles.z - spinDelta);
        Camera.main.transform.position = localTrans.position + new Vector3(0f, -0.48f, -10f);

        if (Singleton<GameController>.Instance.state == GameController.STATE.eBTL)
        {
            // RemoveAt(i--) steps the index back so the entry after a removed, inactive enemy is
            // not skipped. Only enemies in eMOVE deal damage, and atk acts as damage per second.
            for (int i = 0; i < hitEnemies.Count; ++i)
            {
                if (hitEnemies[i].isActiveAndEnabled)
                {
                    if (hitEnemies[i].state == Enemy.STATE.eMOVE)
                    {
						DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("monster_atk");
                        Hit(hitEnemies[i].atk * Time.deltaTime);
                        Singleton<EffectManager>.Instance.HitEffect(localTrans.localPosition);
                    }

                } else { hitEnemies.RemoveAt(i--); }
            }

            // The flags are rebuilt from the current traps each battle tick, and the scan stops
            // once both are found.
            affectSlow = affectPoison = false;
            for (int i = 0; i < hitTraps.Count; ++i)
            {
                if (!hitTraps[i].isActiveAndEnabled)
                {
                    hitTraps.RemoveAt(i--);
                }
                else
                {
                    if (!affectSlow && hitTraps[i].type == Bullet.TYPE.SLOW) affectSlow = true;
                    else if (!affectPoison && hitTraps[i].type == Bullet.TYPE.POISON) affectPoison = true;

                    if (affectSlow && affectPoison) break;
                }
            }

            // Poison drains 20% of maxLife per second. With maxLife 150 that is 30 per second, so
            // death comes in 5 s. Character 2 is immune.
            if (affectPoison && index != 2)
            {
                Hit(maxLife * 0.2f * Time.deltaTime);
            }

        } else affectSlow = affectPoison = false;

        if (!isHit) spriteRenderer.color = Color.white;
    }

	public void Move(Vector3 dir)
	{
        if (isActiveAndEnabled)
        {
            // Slow cuts speed to 40%, except for character 1.
            localTrans.localPosition += dir * moveSpeed * Singleton<ItemManager>.Instance.GetItemEffect(Item.TYPE.MOVE_SPEED) * Time.deltaTime * (affectSlow && index!= 1 ? 0.4f : 1f);
            // A position outside the navigation area is snapped to the nearest edge point.
            if (!PolyNav2D.current.PointIsValid(localTrans.localPosition))
                localTrans.localPosition = PolyNav2D.current.GetCloserEdgePoint(localTrans.localPosition);
        }
	}

    public int GetDamage()
	{
        // The POWER item effect is truncated to an int before it is added.
        return atk + (int)Singleton<ItemManager>.Instance.GetItemEffect(Item.TYPE.POWER);
	}

    public void Hit(float damage)
    {
        // No damage is taken when already dead or in the ePOL state.
        if (!IsAlive() || Singleton<GameController>.Instance.state == GameController.STATE.ePOL) return;
        life -= damage;
        isHit = true;
        spriteRenderer.color = new Color(1f, 0.4f, 0.4f);
        // Life is clamped to 0, and clearing bAlive makes Tick and Hit return early from then on.
        if (life <= 0)
        {
			DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("wave_over");
			life = 0;
            animator.Play("death");
            bAlive = false;
            spriteRenderer.color = Color.white;
        }
    }

    public bool IsAlive() { return bAlive; }

    /// <summary>
    /// Both trap tags feed one list, and Tick tells them apart by Trap.type.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Enemy"))
        {
            hitEnemies.Add(coll.gameObject.GetComponent<Enemy>());
        } 
        else if (coll.CompareTag("SlowTrap"))
        {
            hitTraps.Add(coll.gameObject.GetComponent<Trap>());
        }
        else if (coll.CompareTag("PoisonTrap"))
        {
            hitTraps.Add(coll.gameObject.GetComponent<Trap>());
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.CompareTag("Enemy"))
        {
            hitEnemies.Remove(coll.gameObject.GetComponent<Enemy>());
        }
        else if (coll.CompareTag("SlowTrap"))
        {
            hitTraps.Remove(coll.gameObject.GetComponent<Trap>());
        }
        else if (coll.CompareTag("PoisonTrap"))
        {
            hitTraps.Remove(coll.gameObject.GetComponent<Trap>());
        }
    }

}
