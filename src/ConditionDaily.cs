using System;

/// <summary>
/// How a property's value compares with a condition's value.
/// </summary>
public enum ActivationMode
{
    GreaterThan,
    GreaterThanEquals,
    Equals,
    LessThan
}

/// <summary>
/// A mission's goal: the PropertyDailyType named by <see cref="property"/>, compared by the
/// operator in <see cref="activation"/> (DailyMissionManager's ACTIVE_IF_ strings) with
/// <see cref="majorActivationValue"/>.
/// </summary>
[Serializable]
public class ConditionDaily
{
    public string property;
    public string activation;
    public int majorActivationValue;
    public string desc;

    public ConditionDaily()
    {
    }

    public ConditionDaily(ConditionDaily condition)
    {
        property = condition.property;
        activation = condition.activation;
        majorActivationValue = condition.majorActivationValue;
        desc = condition.desc;
    }

    public PropertyDailyType GetPropertyType()
    {
        return DailyMissionManager.Instance.ConvertStringToPropertyType(property);
    }

    public PropertyDaily GetProperty()
    {
        return DailyMissionManager.Instance.GetProperty(GetPropertyType());
    }

    public ActivationMode GetActivationMode()
    {
        return DailyMissionManager.Instance.ConvertStringToActivationMode(activation);
    }

    /// <summary>
    /// Puts the property back to zero.
    /// </summary>
    public void Reset()
    {
        GetProperty().Reset();
    }

    public bool IsMet()
    {
        int value = GetProperty().GetValue();
        switch (GetActivationMode())
        {
            case ActivationMode.GreaterThanEquals:
                return value >= majorActivationValue;
            case ActivationMode.Equals:
                return value == majorActivationValue;
            case ActivationMode.LessThan:
                return value < majorActivationValue;
            default:
                return value > majorActivationValue;
        }
    }
}
