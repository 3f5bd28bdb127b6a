/*
 * Shows the player's energy, coin and gem totals from Profile and plays the reward fly-in when a
 * bonus is claimed. Start subscribes to observer events, so other screens drive the bar by
 * posting: update, show, hide, set buttons, and claim a Bonus. Each buy button opens its popup and
 * disables all three buttons. The buy screens post OnTopBarInteractable with true on OK, which
 * turns the buttons back on. A claim spawns ten icons for each nonzero currency, and they fly to
 * that currency's slot. The amount is added to Profile at 0.9 s, just before the 1 s flight ends.
 */
using DemoObserver;
using System;
using UIExtention;
using UnityEngine;
using UnityEngine.UI;

public class TopBar : BaseUI
{
    [Space(2)]
    [Header("Components")]
    public Text txtEnergy;
    public Text txtCoin;
    public Text txtGem;

    public Button btnEnergy;
    public Button btnCoin;
    public Button btnGem;

    public Text txtEnergyCount;

    [Header("Effect bonus")]
    public GameObject prefabCoin;
    public GameObject prefabGem;
    public GameObject prefabEnergy;
    public GameObject fxCoin;
    public GameObject fxGem;
    public GameObject fxEnergy;
    // Use this for initialization
    private void Start()
    {

        this.RegisterListener(EventID.OnTopBarUpdate, (param) => { UpdateInfo(); });
        this.RegisterListener(EventID.OnTopBarShow, (param) => { DoFadeIn(); });
        this.RegisterListener(EventID.OnTopBarHide, (param) => { DoFadeOut(); });
        // The posted parameter must be a bool and, on the next line, a Bonus; any other value
        // makes the cast throw.
        this.RegisterListener(EventID.OnTopBarInteractable, (param) => { SetInteractableButton((bool)param); });
        this.RegisterListener(EventID.OnClaimBonus, param => { ClaimBonus((Bonus)param); });
    }



    private void UpdateTime()
    {
        // Only UpdateInfo calls this, so the energy timer text changes only when UpdateInfo runs,
        // not every frame.
        txtEnergyCount.text =Singleton<EnergyManager>.Instance.valueTimeLeft;
    }
    #region BaseUI
    public override void FadeIn()
    {
        base.FadeIn();
        UpdateInfo();
        DoFadeIn();
    }

    public override void FadeOut()
    {
        base.FadeOut();
        DoFadeOut();
    }

    private void DoFadeIn()
    {
        // Showing slides the first child to y = 0 and hiding moves it to y = 100. Both tweens
        // ignore time scale, so they still run while timeScale is 0.
        LeanTween.moveY(m_RectChild0, 0, fadeInTime).setIgnoreTimeScale(true);
    }

    private void DoFadeOut()
    {
        LeanTween.moveY(m_RectChild0, 100, fadeOutTime).setIgnoreTimeScale(true);
    }
    #endregion
    // update top bar
    public void UpdateInfo()
    {
        // Energy is shown as current over GameConfig.MAX_ENERGY; coin and gem are shown as plain
        // numbers.
        txtEnergy.text = Singleton<Profile>.Instance.Energy + "/" + GameConfig.MAX_ENERGY;
        txtCoin.text = Singleton<Profile>.Instance.Coin.ToString();
        txtGem.text = Singleton<Profile>.Instance.Gem.ToString();
        UpdateTime();
    }

    // Buy Gem
    public void BtnBuyGem()
    {
        SoundManager.Instance.PlayOneShot(SoundType.UIFadeIn);
        PopupManager.Instance.PushScreen("BuyGem");
        // Disabling all three buttons keeps another buy popup from being stacked until a buy
        // screen's OK posts OnTopBarInteractable with true.
        SetInteractableButton(false);
    }
    // Buy Coind
    public void BtnBuyCoin()
    {
        SoundManager.Instance.PlayOneShot(SoundType.UIFadeIn);
        PopupManager.Instance.PushScreen("BuyCoin");
        SetInteractableButton(false);
    }
    // Buy energy
    public void BtnBuyEnergy()
    {
        SoundManager.Instance.PlayOneShot(SoundType.UIFadeIn);
        PopupManager.Instance.PushScreen("BuyEnergy");
        SetInteractableButton(false);
    }

    // Set interactable button of topbar
    public void SetInteractableButton(bool active)
    {
        btnGem.interactable = active;
        btnCoin.interactable = active;
        btnEnergy.interactable = active;
    }

    // Claim coin, gem, energy
    private void ClaimBonus(Bonus bonus)
    {
        // Each currency is handled on its own. A Bonus of coin 100, gem 0, energy 5 spawns two
        // effects, and an amount of zero or less never reaches Profile.
        if (bonus.coin > 0)
        {
            SpawnEffect(CurrencyType.Coin, bonus.coin, bonus.startPos);
        }

        if (bonus.gem > 0)
        {
            SpawnEffect(CurrencyType.Gem, bonus.gem, bonus.startPos);
        }
        if (bonus.energy > 0)
        {
            SpawnEffect(CurrencyType.Energy, bonus.energy, bonus.startPos);
        }
    }

    // Spawn effect
    private void SpawnEffect(CurrencyType currencyType, int added, Vector3 pos)
    {
        // Targets are world positions at y = 4.95: coin at x = 0, gem at x = 2.4, energy at x =
        // -2.4. Any other CurrencyType keeps the coin visuals at x = 0 and adds nothing to
        // Profile.
        Vector3 toPos = new Vector3(0, 4.95f, 0);
        GameObject prefab = prefabCoin;
        GameObject fx = fxCoin;
        switch (currencyType)
        {
            case CurrencyType.Coin:
                prefab = prefabCoin;
                fx = fxCoin;
                toPos.x = 0;
                break;
            case CurrencyType.Gem:
                prefab = prefabGem;
                fx = fxGem;
                toPos.x = 2.4f;
                break;
            case CurrencyType.Energy:
                prefab = prefabEnergy;
                fx = fxEnergy;
                toPos.x = -2.4f;
                break;
        }
        for (int i = 0; i < 10; i++)
        {
            Transform t = Instantiate(prefab).transform;
            t.position = pos;
            pos.z = 0;
            // The start point is scattered up to 1 unit sideways and up to 1 unit downward. The
            // two control points are drawn from -2 to 1 in world space, not relative to pos, and
            // every path point has z = 0.
            Vector3 initPos = pos + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 0f), 0);
            Vector3 midPos = new Vector3(UnityEngine.Random.Range(-2f, 1f), UnityEngine.Random.Range(-2f, 1f), 0);
            Vector3 midPos2 = new Vector3(UnityEngine.Random.Range(-2f, 1f), UnityEngine.Random.Range(-2f, 1f), 0);
            LTSeq seq = LeanTween.sequence(true);
            // The fade to alpha 0.1 runs over the same 1 s as the flight.
            LeanTween.alpha(t.gameObject, 0.1f, 1f).setIgnoreTimeScale(true);
            LTBezierPath path = new LTBezierPath(new Vector3[]{
            initPos,
            midPos,
            midPos2,
            toPos
        });
            // Each icon destroys itself when its own tween completes, so none of the ten instances
            // outlives the flight.
            LeanTween.move(t.gameObject, path, 1f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutQuad).setOnComplete(() =>
            {
                Destroy(t.gameObject);
            });
        }
        // The amount is added once per currency, not once per icon. The closure captures
        // currencyType and added, and the fx spawn and OnCheckNotification follow the Profile
        // change.
        LeanTween.delayedCall(0.9f, delegate ()
        {
            switch (currencyType)
            {
                case CurrencyType.Coin:
                    Singleton<Profile>.Instance.Coin += added;
                    break;
                case CurrencyType.Gem:
                    Singleton<Profile>.Instance.Gem += added;
                    break;
                case CurrencyType.Energy:
                    Singleton<Profile>.Instance.Energy += added;
                    break;
            }
            Instantiate(fx);
            this.PostEvent(EventID.OnCheckNotification);
        }).setIgnoreTimeScale(true);
    }
}
