using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using DarkTonic.MasterAudio;
using TapjoyUnity;

public class UIController : Singleton<UIController>
{
  public readonly static int OPEN_CHARACTER_FARE = 3000;

  public Transform topGroup;
  public GameObject mainPanel;
  public GameObject upgradePanel;
  public GameObject shopPanel;

  // intro
  public Animator introAnimator;

  public UILabel coinLabel;

  // shop item
  private UITable shopCoinTable;
  public UILabel shopCoinLabel;
  public UILabel[] shopPriceLabel;

  public UICharacterItem[] charItem;

  public UIPanel charNamePanel;
  public UILabel charNameLabel;

  public UIUpgradeItem[] upgradeItem;

  public GameObject shareBtn;
  public GameObject playBtn;
  public GameObject buyBtn;
  public GameObject moreBtn;

  public UIButton adBtn;

  public Animator openCharAnimator;

  private int charIndex;

  private TJPlacement mainPlacement;

  private void Start()
  {
    // unlock 1st character.
    MasterAudio.TriggerPlaylistClip("main_bgm");
    SecurePlayerPrefs.SetInt("character_0", 1);

    shopCoinTable = shopCoinLabel.transform.parent.GetComponent<UITable>();

    switch (PlayerPrefs.GetInt("uiIndex", 0))
    {
      case 1:
        {
          PlayerPrefs.SetInt("uiIndex", 0);
          introAnimator.Play("end", 0, 1f);
          mainPanel.transform.localPosition = Vector3.zero;
          topGroup.localPosition = Vector2.zero;
          break;
        }
      case 2:
        {
          PlayerPrefs.SetInt("uiIndex", 0);
          introAnimator.Play("end", 0, 1f);
          mainPanel.transform.localPosition = new Vector3(-300f, 0f);
          upgradePanel.transform.localPosition = new Vector3(0f, 0f);
          topGroup.localPosition = Vector2.zero;
          break;
        }
      case 3:
        {
          PlayerPrefs.SetInt("uiIndex", 0);
          introAnimator.Play("end", 0, 1f);
          mainPanel.transform.localPosition = new Vector3(-300f, 0f);
          upgradePanel.transform.localPosition = new Vector3(0f, 0f);
          topGroup.localPosition = Vector2.zero;
          shopPanel.GetComponent<TweenPosition>().PlayForward();
          break;
        }
    }

    charIndex = SecurePlayerPrefs.GetInt("character", 0);
    charItem[charIndex].Shift(true, true);

    // register billing lister
    // load store data
    UM_InAppPurchaseManager.Client.OnServiceConnected += OnConnectFinished;
    UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
    UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
    UM_InAppPurchaseManager.Client.Connect();

    Validate();

    {
      int sum = 0;
      for (int i = 0; i < 6; i ++) {
        sum += SecurePlayerPrefs.GetInt(string.Format("upgrade_{0}", i), 0);
      }
      Tapjoy.SetUserLevel(sum);
      Tapjoy.SetUserFriendCount(100 + ((SecurePlayerPrefs.GetInt("upgrade_1", 0) > 0)?10:0)
          + ((SecurePlayerPrefs.GetInt("upgrade_2", 0) > 0)?1:0));
    }
  }

  // tapjoy code start
  void OnEnable()
  {
    TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;

    mainPlacement = TJPlacement.CreatePlacement("main");
    mainPlacement.RequestContent();
  }

  void OnDisable()
  {
    TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
  }

  public void HandlePlacementRequestSuccess(TJPlacement placement)
  {
    Debug.Log("C#: HandlePlacementRequestSuccess");
    if (placement.IsContentAvailable())
    {
      if (placement.IsContentReady())
      {
        placement.ShowContent();
      }
      else
      {
        Debug.Log("C#: Content is Not ready " + placement.GetName());
      }
    }
    else
    {
      Debug.Log("C#: No content available for " + placement.GetName());
    }
  }

  // tapjoy code end
	
	// Update is called once per frame
	private void Update ()
  {
    // update coin label
    if (!coinLabel.text.Equals(SecurePlayerPrefs.GetInt("coinAmount", 0).ToString()))
    {
      coinLabel.text = shopCoinLabel.text = SecurePlayerPrefs.GetInt("coinAmount", 0).ToString();
      shopCoinTable.Reposition();
    }

    // update char name tween
    if (charNameLabel.text.CompareTo(charItem[charIndex].GetName()) == 0)
    {
      if (charNamePanel.GetViewSize().x < 313f)
      {
        float calc = charNamePanel.GetViewSize().x + Time.deltaTime*313f * 4f;
        charNamePanel.SetRect(0f, 0f, (calc > 313f)?313f:calc, charNamePanel.GetViewSize().y);
      }
    }
    else
    {
      // close open charname panel.
      if (charNamePanel.GetViewSize().x > 5f)
      {
        float calc = charNamePanel.GetViewSize().x - Time.deltaTime*313f*4f;
        charNamePanel.SetRect(0f, 0f, (calc > 0f)?calc:0f, charNamePanel.GetViewSize().y);
      }
      else
      {
        charNameLabel.text = charItem[charIndex].GetName();
      }
    }

#if UNITY_ANDROID
    // back button pressed.
  if (Input.GetKeyUp(KeyCode.Escape))
  {
    MobileNativeDialog dialog = new MobileNativeDialog("Exit", "Are you sure want to quit?");
    dialog.OnComplete += OnDialogClose;
  }
#endif

    adBtn.isEnabled = Advertisement.IsReady();
  }

  //Dialog close event
  private void OnDialogClose(MNDialogResult result)
  {
    //parsing result
    switch (result)
    {
      case MNDialogResult.YES:
        Debug.Log("Yes button pressed");
        Application.Quit();
        break;
      case MNDialogResult.NO :
        Debug.Log("No button pressed");
        break;
    }
  }

  public void Intro()
  {
    introAnimator.Play("end", 0, 0f); // play full again
    introAnimator.GetComponent<BoxCollider2D>().enabled = false;
  }

  private void ShiftCharacter(bool moveRight)
  {
    MasterAudio.PlaySoundAndForget("button_select");
    charItem[charIndex].Shift(false, moveRight);

    charIndex = ((moveRight)? ((charIndex+1 >= charItem.Length)?0:charIndex+1) : ((charIndex-1 < 0)?charItem.Length-1:charIndex-1));
    charItem[charIndex].Shift(true, moveRight);

    ValidateButton();
  }

  public void NextCharacter()
  {
    ShiftCharacter(true);
  }

  public void PrevCharacter()
  {
    ShiftCharacter(false);
  }

  public void BuyCharacter()
  {
    int coinAmount = SecurePlayerPrefs.GetInt("coinAmount", 0);
    if (SecurePlayerPrefs.GetInt(string.Format("character_{0}", charIndex), 0) == 0 && coinAmount >= OPEN_CHARACTER_FARE)
    {
      StartCoroutine(UnlockCharacter(charIndex));
    }
  }

  private IEnumerator UnlockCharacter(int index)
  {
    MasterAudio.PlaySoundAndForget("char_open");
    openCharAnimator.Play("openCharAnimation", 0, 0f);

    if (charItem[index].lockImage != null)
      NGUITools.SetActive(charItem[index].lockImage, false);

    int coinAmount = SecurePlayerPrefs.GetInt("coinAmount", 0);
    SecurePlayerPrefs.SetInt("coinAmount", coinAmount - OPEN_CHARACTER_FARE);
    SecurePlayerPrefs.SetInt(string.Format("character_{0}", index), 1);

    yield return new WaitForSeconds(2.8f);

    Validate();

    charItem[index].Open();
  }

  private void ValidateButton()
  {
    bool unlocked = SecurePlayerPrefs.GetInt(string.Format("character_{0}", charIndex), 0) > 0;

    UILabel buyBtnLabel = buyBtn.GetComponentInChildren<UILabel>();
    UILabel moreBtnLabel = moreBtn.GetComponentInChildren<UILabel>();

    buyBtnLabel.text =  OPEN_CHARACTER_FARE.ToString();
    moreBtnLabel.text =  OPEN_CHARACTER_FARE.ToString();

    if (unlocked)
    {
      NGUITools.SetActive(playBtn, true);

      NGUITools.SetActive(buyBtn, false);
      NGUITools.SetActive(moreBtn, false);
    }
    else
    { 
      if (SecurePlayerPrefs.GetInt("coinAmount", 0) >= OPEN_CHARACTER_FARE)
      {
        NGUITools.SetActive(playBtn, false);

        NGUITools.SetActive(buyBtn, true);
        NGUITools.SetActive(moreBtn, false);
      }
      else
      {
        NGUITools.SetActive(playBtn, false);

        NGUITools.SetActive(buyBtn, false);
        NGUITools.SetActive(moreBtn, true);
      }
    }

    NGUITools.SetActive(shareBtn, (SecurePlayerPrefs.GetInt(string.Format("character_{0}", charIndex), 0) > 0));

  }

  public void Validate()
  {
    ValidateButton();

    for (int i = 0; i < upgradeItem.Length; i ++)
    {
      upgradeItem[i].Validate();
    }
  }

  public void Ready()
  {
    UM_GameServiceManager.Instance.Connect();
  }

  public void Play()
  {
    SecurePlayerPrefs.SetInt("character", charIndex);

    SceneManager.LoadScene(2);
  }
  public void ShowRank()
  {
    UM_GameServiceManager.Instance.ShowLeaderBoardUI("ranking");
  }
  public void ShowAchievement()
  {
    UM_GameServiceManager.Instance.ShowAchievementsUI();
  }

  public void ShowRewardedAd()
  {
#if UNITY_EDITOR
    HandleShowResult(ShowResult.Finished);
    return;
#endif
    if (Advertisement.IsReady("rewardedVideoZone"))
    {
      ShowOptions options = new ShowOptions
      {
        resultCallback = HandleShowResult
      };
      Advertisement.Show("rewardedVideoZone", options);
    }
  }

  private void HandleShowResult(ShowResult result)
  {
    switch (result)
    {
      case ShowResult.Finished:
        MasterAudio.PlaySoundAndForget("buy_coin");
        Tapjoy.TrackEvent("iap", "buy_iap", "videoAD");
        
        int AMOUNT = SecurePlayerPrefs.GetInt("coinAmount", 0);
        SecurePlayerPrefs.SetInt("coinAmount", AMOUNT + AdController.AdReward);
        Validate();
        break;
      case ShowResult.Skipped:
        break;
      case ShowResult.Failed:
        break;
    }
  }

  public void IAP_Purchase(GameObject sender)
  {
    string ItemName = sender.name.Substring(8);
    Debug.Log("iap id : " + string.Format("coin_{0}", ItemName));

    UM_InAppPurchaseManager.Client.Purchase(string.Format("coin_{0}", ItemName));
  }

  void OnConnectFinished(UM_BillingConnectionResult result)
  {
    UM_InAppPurchaseManager.Client.OnServiceConnected -= OnConnectFinished;

    if(result.isSuccess) {
      Debug.Log("Billing init Success");

      List<UM_InAppProduct> list = UM_InAppPurchaseManager.InAppProducts;
      for (int i = 0; i < list.Count; i ++)
      {
        shopPriceLabel[i].text = string.Format("{0}{1}",  list[i].CurrencyCode, list[i].ActualPriceValue);
      }
    } else {
      Debug.Log("Billing init Failed");
    }
  }
  void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)  {
    UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
    if(result.isSuccess) {
      Debug.Log("Connected");
    } else {
      Debug.Log("Failed to connect");
    }
  }

  void OnPurchaseFlowFinishedAction (UM_PurchaseResult result) {

    if (result.isSuccess) {
      int amount = SecurePlayerPrefs.GetInt("coinAmount", 0);
      switch (result.product.id)
      {
        case "coin_0":
          amount += 8000;
          break;
        case "coin_1":
          amount += 20000;
          break;
        case "coin_2":
          amount += 50000;
          break;
        case "coin_3":
          amount += 120000;
          break;
      }
        
      Tapjoy.TrackEvent("iap", "buy_iap", result.product.id);
      MasterAudio.PlaySoundAndForget("buy_coin");

      SecurePlayerPrefs.SetInt("coinAmount", amount);
      SecurePlayerPrefs.SetInt("IAP_USER", 1);

      Validate();

      Debug.Log("Product " + result.product.id + " purchase Success");
    } else {
      Debug.Log("Product " + result.product.id + " purchase Failed");
    }
  }
}
