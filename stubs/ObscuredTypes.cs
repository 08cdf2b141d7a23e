// Stand-in for the anti-cheat obscured types: plain storage, and a string transform of the
// stand-in's own that gives its input back when applied twice.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt
	{
		[SerializeField]
		int value;

		public static implicit operator ObscuredInt(int value) => new ObscuredInt { value = value };

		public static implicit operator int(ObscuredInt obscured) => obscured.value;
	}

	public static class ObscuredString
	{
		const string Key = "stand-in";

		public static string EncryptDecrypt(string value)
		{
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ Key[i % Key.Length]);
			}
			return new string(chars);
		}
	}
}
