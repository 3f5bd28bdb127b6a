namespace DemoObserver
{
    /// <summary>
    /// The events the scripts post and listen for.
    /// </summary>
    public enum EventID
    {
        None,
        OnTopBarUpdate,
        OnTopBarShow,
        OnTopBarHide,
        OnTopBarInteractable,
        OnClaimBonus,
        OnCheckNotification,
        OnWeaponListShow,
        OnWeaponDetailShow,
        OnRefreshWeaponDetail,
        OnColorBoardShow,
        OnUpgradeVehicle,
        OnChooseColor,
        OnPickupCollected,
        MissionFadeIn,
    }
}
