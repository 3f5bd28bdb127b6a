/*
 * Builds the game over popup. FadeIn totals the run, grants experience and coins, reports
 * analytics and hides the highscore panels and OK button. FadeInEnd then animates the level bar
 * and elements, reveals the highscore result at 1.8 seconds and shows the OK button at 2 seconds.
 * FadeIn must run before FadeInEnd, because DoAnimation reads the experience fields it sets. Home
 * and Replay load a scene through SceneLoader.
 */
using RenveVo.StateMachine;
using UnityEngine;
using UnityEngine.UI;

public class UIGameOver : ScalePopup
{
    [Header("Score board")]
    public Text txtLevel;
    public Image imgLevelFill;
    public Text lblDistance;
    public Text lblScore;
    public Text lblCoins;
    public Text lblTotalScore;

    public Text txtDistance;
    public Text txtScore;
    public Text txtCoins;
    public Text txtTotalScore;

    [Header("Highscore")]
    public GameObject objHighScore;
    public GameObject objNewHighScore;

    public Text txtHighScore;
    public Text txtNewHighScore;

    public RectTransform btnOk;

    public UIAnimationElement[] animationElements;
    /// <summary>
    /// Experience values from FadeIn that DoAnimation uses for the level bar.
    /// </summary>
    int expEarned;
    int expCurrLevel;
    int expNextLevel;
    int expNeeded;
    int expSub;

    public override void FadeIn()
    {
        base.FadeIn();

        int initialExp = Singleton<Profile>.Instance.Exp;
        int currPlayerLevel = Singleton<PlayerProgress>.Instance.GetLevel(initialExp);

        int distance = (int)Singleton<PlayerStats>.Instance.distanceTravelled;
        int score = Singleton<PlayerStats>.Instance.enemiesScore;
        int coins = Singleton<PlayerStats>.Instance.coinsCollected;
        int totalScore = Singleton<PlayerStats>.Instance.TotalScore;

        // A total score of 5000 with a score multiplier of 2 grants 5000 / 10 / 2 = 250
        // experience.
        expEarned = (int)(totalScore / 10f / Singleton<Player>.Instance.ScoreMultiplier);

        expCurrLevel = Singleton<PlayerProgress>.Instance.GetExpAtLevel(currPlayerLevel);
        expNextLevel = Singleton<PlayerProgress>.Instance.GetExpAtLevel(currPlayerLevel + 1);
        expNeeded = expNextLevel - expCurrLevel;
        // expSub is progress inside the current level. With 1200 exp, a level start of 1000 and a
        // next level at 2000, expNeeded is 1000, expSub is 200 and the bar starts at 0.2.
        expSub = initialExp - expCurrLevel;

        imgLevelFill.fillAmount = (float)(initialExp - expCurrLevel) / expNeeded;

        Debug.Log("expEarned " + expEarned);
        //Add Exp and statistic
        Singleton<Profile>.Instance.Exp += expEarned;

        txtLevel.text = "Level " + currPlayerLevel;

        txtDistance.text = distance.ToString();
        txtScore.text = score.ToString();
        txtCoins.text = coins.ToString();
        txtTotalScore.text = totalScore.ToString();

        //BEGIN make invisisble
        objHighScore.SetActive(false);
        objNewHighScore.SetActive(false);
        btnOk.gameObject.SetActive(false);
        //END make invisible

        Singleton<Profile>.Instance.Coin += coins;

        Singleton<FBAnalytics>.Instance.TrackExpEarned(expEarned);
        Singleton<FBAnalytics>.Instance.TrackCurrencyCollect("coin", coins);

      
        // GamePlayCount is read before it is incremented below, so the first three game overs
        // (counts 0, 1 and 2) take the first-game tracking path.
        if (Singleton<Profile>.Instance.GamePlayCount < 3)
        {
            Singleton<GAManager>.Instance.TrackFirstGameOver(Singleton<Profile>.Instance.CurrentStage,
             Singleton<Profile>.Instance.CurrentVehicle, totalScore);

            Singleton<FBAnalytics>.Instance.TrackFirstGameOver(totalScore);
        }
        else
        {
            Singleton<FBAnalytics>.Instance.TrackGameOver(totalScore);
            Singleton<GAManager>.Instance.TrackGameOver(Singleton<Profile>.Instance.CurrentStage, Singleton<Profile>.Instance.CurrentVehicle, totalScore);
        }

        // Returns scaled-time code to normal speed after the game over.
        Time.timeScale = 1f;
        Singleton<Profile>.Instance.GamePlayCount += 1;
        Singleton<DailyMissionManager>.Instance.SmartIncrease(PropertyDailyType.GameCount);

    }

    public override void FadeInEnd()
    {
        base.FadeInEnd();
        DoAnimation();
    }

    void DoAnimation()
    {

        // Exp already includes this run's earnings, so the label can show a higher level than
        // FadeIn did. The fill still uses FadeIn's level range.
        int initialExp = Singleton<Profile>.Instance.Exp;
        int currPlayerLevel = Singleton<PlayerProgress>.Instance.GetLevel(initialExp);
        txtLevel.text = "Level " + currPlayerLevel;

        float initFill = (float)expSub / expNeeded;
        // Continuing the example, earning 250 gives 450 / 1000 = 0.45. Image.fillAmount clamps
        // anything above 1, so the bar simply fills when a level is crossed.
        float afterFill = (float)(expSub + expEarned) / expNeeded;
        LeanTween.value(initFill, afterFill, .3f).setOnUpdate((float val) =>
        {
            imgLevelFill.fillAmount = val;
        }).setIgnoreTimeScale(true);

        for (int i = 0; i < animationElements.Length; i++)
        {
            if (animationElements[i].gameObject.activeSelf)
                animationElements[i].DoAnimate();
        }

        // HighScore is overwritten only when the run beats it; an equal score shows the old
        // highscore.
        LeanTween.delayedCall(1.8f, () =>
        {
            int totalScore = Singleton<PlayerStats>.Instance.TotalScore;
            int highscore = Singleton<Profile>.Instance.HighScore;

            bool hasHighscore = totalScore > highscore;
            AppManager.hasHighscore = hasHighscore;
            if (hasHighscore)
            {
                objNewHighScore.SetActive(true);
                txtNewHighScore.text = totalScore.ToString();
                objNewHighScore.GetComponent<UIAnimationElement>().DoScale();

                Singleton<Profile>.Instance.HighScore = totalScore;

                Singleton<FirebaseManager>.Instance.ReportScore(totalScore);
            }
            else
            {
                objHighScore.SetActive(true);
                txtHighScore.text = highscore.ToString();
                objHighScore.GetComponent<UIAnimationElement>().DoScale();
            }
        }).setIgnoreTimeScale(true);

        // The OK button appears last, at 2 seconds, scaling down from 1.5 times its size to
        // normal.
        LeanTween.delayedCall(2, () =>
        {
            btnOk.gameObject.SetActive(true);
            btnOk.localScale = Vector3.one * 1.5f;
            LeanTween.scale(btnOk, Vector3.one, .2f).setEase(LeanTweenType.easeInBack)
            .setIgnoreTimeScale(true);

        }).setIgnoreTimeScale(true);
    }

    public override void FadeOut()
    {
        base.FadeOut();
    }

    public void BtnHome()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIClick);
        Singleton<SceneLoader>.Instance.LoadScene("Scenes/MainMenu");
    }

    /// <summary>
    /// Unlike BtnHome, replay plays no click sound before loading.
    /// </summary>
    public void BtnReplay()
    {
        Singleton<SceneLoader>.Instance.LoadScene("Scenes/Game");
    }
}
