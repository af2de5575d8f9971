/*
 * Float helpers: an extension that shortens large numbers with a suffix, and two formulas that
 * turn a base value, level and multiplier into a rounded-down amount.
 */
using UnityEngine;

public static class SpecialFunctions {
    
    /// <summary>
    /// Tests thresholds from the largest down and divides by the first one reached; 2,500,000
    /// becomes "2.5 M" with N1, while values from 10^15 up use N0.
    /// </summary>
    public static string ShortValue(this float number)
    {
		if(number >= Mathf.Pow(10,33))
		{
			return (number/Mathf.Pow(10,33)).ToString("N0") + " Dc";
		}
		else if(number >= Mathf.Pow(10,30))
		{
			return (number/Mathf.Pow(10,30)).ToString("N0") + " Nn";
		}
		else if(number >= Mathf.Pow(10,27))
		{
			return (number/Mathf.Pow(10,27)).ToString("N0") + " Ot";
		}
		else if(number >= Mathf.Pow(10,24))
		{
			return (number/Mathf.Pow(10,24)).ToString("N0") + " Sp";
		}
		else if(number >= Mathf.Pow(10,21))
		{
			return (number/Mathf.Pow(10,21)).ToString("N0") + " Sx";
		}
		else if(number >= 1000000000000000000)
		{
			return (number/1000000000000000000).ToString("N0") + " Qt";
		}
		else if(number >= 1000000000000000)
		{
			return (number/1000000000000000).ToString("N0") + " Qd";
		}
		else if(number >= 1000000000000)
		{
			return (number/1000000000000).ToString("N1") + " T";
		}
		else if(number >= 1000000000)
		{
			return (number/1000000000).ToString("N1") + " B";
		}
		else if(number >= 1000000)
		{
			return (number/1000000).ToString("N1") + " M";
		}
		else
		{
			return number.ToString("N0");
		}
    }
	
	/// <summary>
	/// Floors Base times Multiplier^Level, so base 10 at level 2 with 1.5 gives floor(22.5) = 22.
	/// </summary>
	public static float CalculateFixed (float BaseValue, int Level, float Multiplier)
	{
		return Mathf.Floor(BaseValue * Mathf.Pow(Multiplier, Level));
	}
	
	public static float CalculateGrow (float BaseValue, int Level, float Multiplier)
	{
		float BalanceValue = 0;
		
		// Adds Level+1 terms, so base 10, level 2 and multiplier 2 give 10+20+40 = 70; a negative
		// level returns 0.
		for (int x = 0; x <= Level; x++)
		{
			BalanceValue = BalanceValue + BaseValue * Mathf.Pow(Multiplier,x);
		}
		
		return Mathf.Floor(BalanceValue);
	}
}
