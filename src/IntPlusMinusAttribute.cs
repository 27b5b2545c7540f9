/*
 * Inspector field attribute that holds an optional lower and an optional upper bound for an int,
 * and clamps values to them in ReValidateValue. The constructor used decides which bounds apply:
 * none, the one named by GapType, or both.
 */
using System;
using AdvancedInspector;

public class IntPlusMinusAttribute : FieldAttribute
{
    public int minValue;
    public int maxValue;

    public IntPlusMinusAttribute()
    {
        useMin = false;
        useMax = false;
    }

    /// <summary>
    /// Only the bound named by gapType is set. With MIN and a gap of 1, a value of 0 becomes 1 and
    /// large values pass unchanged.
    /// </summary>
    public IntPlusMinusAttribute(int gap, GapType gapType)
    {
        switch (gapType)
        {
            case GapType.MIN:
                useMin = true;
                useMax = false;
                minValue = gap;
                break;

            case GapType.MAX:
                useMin = false;
                useMax = true;
                maxValue = gap;
                break;
        }
    }

    public IntPlusMinusAttribute(int minGap, int maxGap)
    {
        useMin = true;
        useMax = true;
        minValue = minGap;
        maxValue = maxGap;
    }

    public bool useMin
    {
        get;
        private set;
    }

    public bool useMax
    {
        get;
        private set;
    }

    /// <summary>
    /// Return Revalidated Int Value Limited By Int Plus Minus Attribute
    /// </summary>
    public int ReValidateValue(int value)
    {
        // The minimum is applied before the maximum, so if minValue is greater than maxValue the
        // result is maxValue; for example, min 5, max 3 and value 0 give 3.
        if (useMin)
            if (value < minValue)
                value = minValue;

        if (useMax)
            if (value > maxValue)
                value = maxValue;

        return value;
    }

    public enum GapType
    {
        MIN, MAX
    }
}
