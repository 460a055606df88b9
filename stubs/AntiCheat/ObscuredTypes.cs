// Stand-in for Anti-Cheat Toolkit's ObscuredInt, ObscuredBool and ObscuredFloat: plain values with the
// conversions and operators that the game uses (nothing is obscured).
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt
	{
		/// <summary>
		/// The toolkit's types keep the value encrypted with a random key and report outside
		/// changes through a detector; this field holds the plain value.
		/// </summary>
		[SerializeField] int value;

		ObscuredInt(int value) { this.value = value; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.value; }
		public static ObscuredInt operator --(ObscuredInt input) { return new ObscuredInt(input.value - 1); }

		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
	}

	[Serializable]
	public struct ObscuredBool
	{
		[SerializeField] bool value;

		ObscuredBool(bool value) { this.value = value; }

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value.value; }
	}

	[Serializable]
	public struct ObscuredFloat
	{
		[SerializeField] float value;

		ObscuredFloat(float value) { this.value = value; }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.value; }
	}
}
