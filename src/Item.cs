/*
 * A pooled pickup: after SetItem places it, each Tick loops its sprite frames, fades it in the
 * last quarter second, hides it after three seconds, and collects it when the player is near
 * enough, sending its type to ItemManager.
 */
using UnityEngine;

public class Item : Effect
{
    public TYPE type;
    public Sprite[] sprites;
    SpriteRenderer spriteRenderer;
    float timer;
    float lifeTimer;
    int index;

    public float frame = 0.03f;
    float lifeTime = 3f;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void SetItem(Vector3 position)
    {
        gameObject.SetActive(true);
        transform.localPosition = position;
        spriteRenderer.color = Color.white;

        // Both timers restart so a reused item gets its full life and fresh frame timing.
        lifeTimer = 0f;
        timer = 0f;
    }

    public override void Tick()
    {
        // 애니메이션
        timer += Time.deltaTime;
        if (frame <= timer)
        {
            timer = 0f;
            // With 4 sprites, index 3 wraps back to frame 0.
            if (index + 1 < sprites.Length)
                spriteRenderer.sprite = sprites[++index];
            else
            {
                spriteRenderer.sprite = sprites[0];
                index = 0;
            }
        }

        // 아이템 끝 시간
        lifeTimer += Time.deltaTime;
        if (lifeTime <= lifeTimer)
                gameObject.SetActive(false);
        else if (lifeTime - 0.25f < lifeTimer)
            spriteRenderer.color = new Color(1, 1, 1, spriteRenderer.color.a - Time.deltaTime * 4);

        // 아이템 획득 판정
        float distance = (GameController.Instance.player.localTrans.localPosition - transform.localPosition).sqrMagnitude;
        if (distance < ItemManager.Instance.GetItemEffect(TYPE.MAGNET))
        {
            gameObject.SetActive(false);
            ItemManager.Instance.GetItem(type);
            DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("item_get");
        }
    }

    public enum TYPE
    {
        POWER,              /// 공격력 증가
        MOVE_SPEED,         /// 이동 속도 증가
        SPIN_SPEED,         /// 스핀어택 지속시간 증가
        MAGNET,             /// 아이템 자석 범위 증가
        HEALTH,             /// 체력회복
        MAX_HP
    }
}
