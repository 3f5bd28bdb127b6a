using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The notification popup. Its button (BtnOK, bound by the scene) closes it, runs the action it
/// was given, and for the MoreGems, MoreCoins and MoreEnergy types opens the matching buy popup.
/// </summary>
public class UINotification : ScalePopup
{
    [Header("Components")]
    public Text txtTitle;
    public Text txtDescription;
    public Text txtButton;

    private PopupType m_PopupType;
    private UnityAction m_Action;

    public void SetContent(string title, string description, string buttonText)
    {
        SetContent(PopupType.Notice, title, description, buttonText);
    }

    public void SetContent(PopupType popupType, string title, string description, string buttonText, UnityAction action = null)
    {
        m_PopupType = popupType;
        m_Action = action;
        txtTitle.text = title;
        txtDescription.text = description;
        txtButton.text = buttonText;
    }

    public void BtnOK()
    {
        SoundManager.Instance.PlayOneShot(SoundType.UIClick);
        PopupManager.Instance.Pop();

        if (m_Action != null)
        {
            m_Action.Invoke();
        }

        switch (m_PopupType)
        {
            case PopupType.MoreGems:
                PopupManager.Instance.PushScreen("BuyGem");
                break;
            case PopupType.MoreCoins:
                PopupManager.Instance.PushScreen("BuyCoin");
                break;
            case PopupType.MoreEnergy:
                PopupManager.Instance.PushScreen("BuyEnergy");
                break;
        }
    }
}
