/*
 * Sends popup requests by screen name to the ScreenManager on the same object, and holds the shop
 * and notification views that those screens fill. Start caches the ScreenManager and Canvas, so
 * the push, pop and camera calls depend on Start having run first. Show methods push a screen over
 * the current one, while Force methods go through HideAndPushScreen. The shop methods set the pack
 * type before the screen opens or refreshes. The notification methods push the screen first and
 * then write its content.
 */
using UnityEngine;
using RenveVo.StateMachine;
using UnityEngine.Events;

[RequireComponent(typeof(ScreenManager))]
public class PopupManager : Singleton<PopupManager>
{
    #region components
    public UINotification uiNotification;
    public UIShop shop;
    #endregion

    #region private values
    private ScreenManager m_ScreenMgr;
    private Canvas m_Canvas;
    #endregion

    #region Unity and components
    protected void Start()
    {
        m_ScreenMgr = GetComponent<ScreenManager>();
        // The RequireComponent attribute covers only ScreenManager, so SetWorldCamera also needs a
        // Canvas on this object.
        m_Canvas = GetComponent<Canvas>();
    }

    public void SetWorldCamera()
    {
        // Camera.main returns the first enabled camera tagged MainCamera, so call this after the
        // scene's camera exists.
        m_Canvas.worldCamera = Camera.main;
    }
    #endregion

    #region Push, pop and hide screen
    public void PushScreen(string screen)
    {
        m_ScreenMgr.PushScreen(screen);  
    }

    public void HideAndPushScreen(string screen)
    {
        m_ScreenMgr.HideAndPushScreen(screen);
    }

    public void Pop()
    {
        m_ScreenMgr.Pop();
    }
    #endregion

    #region Shop
    public void ShowIAPShop(IAPType type)
    {
        // activeInHierarchy tells whether the shop is already showing. If it is not, the type is
        // set first so the screen opens on the requested packs.
        if (!shop.gameObject.activeInHierarchy)
        {
            shop.ShopType = type;
            PushScreen("Shop");
        }
        else
        {
            // The new type is set before Refresh, so the open shop shows the packs asked for.
            if (shop.ShopType != type)
            {
                shop.ShopType = type;
                shop.Refresh();
            }
        }
    }

    public void ForceShowIAPShop(IAPType type)
    {
        if (!shop.gameObject.activeInHierarchy)
        {
            shop.ShopType = type;
            HideAndPushScreen("Shop");
        }
        else
        {
            if (shop.ShopType != type)
            {
                shop.ShopType = type;
                shop.Refresh();
            }
            Pop();
        }
    }
    #endregion

    #region Notification
    public void ForceNotification(string title, string description, string buttonText)
    {
        HideAndPushScreen("Notification");
        uiNotification.SetContent(title, description, buttonText);
    }

    public void ShowNotification(string title, string description, string buttonText)
    {
        PushScreen("Notification");
        uiNotification.SetContent(title, description, buttonText);
    }

    public void ForceNotification(PopupType popupType, string title, string description, string buttonText, UnityAction action = null)
    {
        HideAndPushScreen("Notification");
        uiNotification.SetContent(popupType, title, description, buttonText, action);
    }

    public void ShowNotification(PopupType popupType, string title, string description, string buttonText, UnityAction action = null)
    {
        PushScreen("Notification");
        uiNotification.SetContent(popupType, title, description, buttonText, action);
    }
    #endregion
}
