/*
 * Names the three currencies: coins, gems and energy.
 */
namespace UIExtention
{
    public enum CurrencyType
    {
        Coin,
        Gem,
        Energy
    }
}
