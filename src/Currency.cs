/*
 * Holds a long as a hex string in a Unity-serialized field; every read parses it back and every
 * change re-encodes it.
 */
using UnityEngine;

[System.Serializable]
public class Currency
{
	[SerializeField]
	private string val;

	public Currency(long StartingValue = 0)
	{
		SetCoins(StartingValue);
	}

	void SetCoins(long _value)
	{
		// For example, 255 is stored as "FF".
		val = _value.ToString("X");
	}

	long Val { get { return long.Parse(val, System.Globalization.NumberStyles.HexNumber); } }
	public string Display { get { return Val.ToString(); } }

	public long DisplayLong { get { return Val; } }

	public bool CanBeDecreasedBy (long _value)
	{
		long difference = Val - _value;
		if(difference < 0)
			return false;
		return true;
	}

	public void IncreaseBy(long _value)
	{
		SetCoins(Val + _value);
	}

	public void DecreaseBy(long _value)
	{
		SetCoins(Val - _value);
	}

	public void MultiplyBy (int _value){
		SetCoins(Val*_value);
	}

	/// <summary>
	/// Integer division truncates, so 7 divided by 2 leaves 3.
	/// </summary>
	public void DevideBy (int _value){
		SetCoins(Val/_value);
	}
}
