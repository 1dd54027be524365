/*
 * Shows and applies one shop upgrade. Its level is stored in secure prefs under "upgrade_{index}".
 * Validate redraws the label, bar, icon tint, cost and buttons from that level and the coin total.
 * Upgrade spends coins, raises and saves the level, then calls UIController.Instance.Validate,
 * which revalidates every upgrade item so the buttons across the panel follow the new coin total.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using TapjoyUnity;

public class UIUpgradeItem : MonoBehaviour
{
  public UIButton upgradeBtn;
  public UISprite icon;
  public UILabel levelLabel;
  public GameObject maxIcon;
  public UILabel subjectLabel;
  public UILabel descLabel;
  public UILabel costLabel;
  public UILabel moreCostLabel;
  public UIProgressBar levelBar;
  public GameObject buyBtn;
  public GameObject moreBtn;

  /// <summary>
  /// Set in Awake from the label's editor text, before any Validate overwrites descLabel.text, and
  /// used as the string.Format template.
  /// </summary>
  private string descFormat;

  /// <summary>
  /// Used both as the prefs key suffix and as the Item.TYPE passed to every ItemManager call.
  /// </summary>
  public int index;
  private int level;

  void Awake()
  {
    level = SecurePlayerPrefs.GetInt(string.Format("upgrade_{0}", index), 0);
    descFormat = this.descLabel.text;
  }

  public void Validate()
  {
    // MAX_HP shows its level as stored and reads LV.MAX from level 10 on.
    if (index == (int)Item.TYPE.MAX_HP) {
      if (level >= 10) {
        levelLabel.text = "LV.MAX";
        levelBar.value = 1f;
        icon.color = new Color(1f, 1f, 1f, 1f);
        NGUITools.SetActive(maxIcon, true);

        NGUITools.SetActive(buyBtn, false);
        NGUITools.SetActive(moreBtn, false);
        
      } else {
        if (level == 0) {
          levelLabel.text = "LOCKED";
          levelBar.value = 0f;
          icon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        } else {
          levelLabel.text = string.Format("LV.{0}", level);
          levelBar.value = level / 10f;
          icon.color = new Color(1f, 1f, 1f, 1f);
        }

        costLabel.text = moreCostLabel.text =ItemManager.GetItemCost((Item.TYPE)index).ToString();
        costLabel.transform.parent.GetComponent<UITable>().Reposition();
        moreCostLabel.transform.parent.GetComponent<UITable>().Reposition();
        
        int AMOUNT = SecurePlayerPrefs.GetInt("coinAmount", 0);

        // With 500 coins against a cost of 300 the buy button shows; otherwise the more button
        // does.
        if (AMOUNT >= ItemManager.GetItemCost((Item.TYPE)index))
        {
          NGUITools.SetActive(buyBtn, true);
          NGUITools.SetActive(moreBtn, false);
        }
        else
        {
          NGUITools.SetActive(buyBtn, false);
          NGUITools.SetActive(moreBtn, true);
        }

        NGUITools.SetActive(maxIcon, false);
      }
    } else {
      // Other types read LV.MAX only above 10 and show one less than the stored level: level 1
      // reads "LV.0", and level 5 reads "LV.4" with the bar at 0.4.
      if (level > 10) {
        levelLabel.text = "LV.MAX";
        levelBar.value = 1f;
        icon.color = new Color(1f, 1f, 1f, 1f);
        NGUITools.SetActive(maxIcon, true);

        NGUITools.SetActive(buyBtn, false);
        NGUITools.SetActive(moreBtn, false);
      } else {
        if (level == 0) {
          levelLabel.text = "LOCKED";
          levelBar.value = 0f;
          icon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        } else {
          levelLabel.text = string.Format("LV.{0}", level-1);
          levelBar.value = (level-1) / 10f;
          icon.color = new Color(1f, 1f, 1f, 1f);
        }

        costLabel.text = moreCostLabel.text =ItemManager.GetItemCost((Item.TYPE)index).ToString();
        
        int AMOUNT = SecurePlayerPrefs.GetInt("coinAmount", 0);

        if (AMOUNT >= ItemManager.GetItemCost((Item.TYPE)index))
        {
          NGUITools.SetActive(buyBtn, true);
          NGUITools.SetActive(moreBtn, false);
        }
        else
        {
          NGUITools.SetActive(buyBtn, false);
          NGUITools.SetActive(moreBtn, true);
        }

        NGUITools.SetActive(maxIcon, false);
      }
    }


    // Each type fills the template differently: effect time alone, effect value times 100 with or
    // without the time, or a "+N%" string for MAX_HP.
    switch (index)
    {
      case (int)( Item.TYPE.POWER ):
      {
        descLabel.text = string.Format(descFormat, ItemManager.GetItemEffectTime((Item.TYPE)index));
        break;
      }
      case (int)( Item.TYPE.MOVE_SPEED ):
      {
        descLabel.text = string.Format(descFormat, ItemManager.GetItemEffectDesc((Item.TYPE)index)*100f, ItemManager.GetItemEffectTime((Item.TYPE)index));
        break;
      }
      case (int)( Item.TYPE.SPIN_SPEED ):
      {
        descLabel.text = string.Format(descFormat, ItemManager.GetItemEffectDesc((Item.TYPE)index)*100f, ItemManager.GetItemEffectTime((Item.TYPE)index));
        break;
      }
      case (int)( Item.TYPE.MAGNET ):
      {
        descLabel.text = string.Format(descFormat, ItemManager.GetItemEffectTime((Item.TYPE)index));
        break;
      }
      case (int)( Item.TYPE.HEALTH ):
      {
        descLabel.text = string.Format(descFormat, ItemManager.GetItemEffectDesc((Item.TYPE)index)*100f);
        break;
      }
      case (int)( Item.TYPE.MAX_HP ):
      {
        descLabel.text = string.Format(descFormat, string.Format("+{0}%", ItemManager.GetItemEffectDesc((Item.TYPE)index)));
        break;
      }
    }
  }

  public void Upgrade()
  {
    // Checks run in order (coins, MAX_HP at 10, any level above 10), and each returns before
    // anything is spent.
    int AMOUNT = SecurePlayerPrefs.GetInt("coinAmount", 0);
    if (AMOUNT < ItemManager.GetItemCost((Item.TYPE)index))
    {
      return;
    }

    if (index == (int)(Item.TYPE.MAX_HP) && level >= 10)
    {
      return;
    }

    if (level > 10)
    {
      return;
    }

    MasterAudio.PlaySoundAndForget("buy_item");

    // Coins and level are saved before the refresh so that every item's Validate reads the new
    // totals.
    SecurePlayerPrefs.SetInt("coinAmount", AMOUNT - ItemManager.GetItemCost((Item.TYPE)index));
    ++ level;
    SecurePlayerPrefs.SetInt(string.Format("upgrade_{0}", index), level);

    UIController.Instance.Validate();

    // Fires only on the purchase that reaches the cap: level 11 for most types, 10 for MAX_HP.
    if (level > 10 || (index == (int)(Item.TYPE.MAX_HP) && level >= 10))
    {
      UM_GameServiceManager.Instance.IncrementAchievement(string.Format("upgrade{0}", index), 100f);
    }

    Tapjoy.TrackEvent("upgrade", "upgrade_item", string.Format("upgrade{0}", index), level.ToString());
  }
}
