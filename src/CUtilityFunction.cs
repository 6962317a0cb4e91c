/*
 * Static helpers used across the game: packing bytes into wider integers, wrapping lines, lenient
 * number parsing, and escaping and splitting configuration strings. Also included are generic
 * clamp and swap, transform lookup and reset, reparenting, and layer-mask building. The class
 * holds only one shared UTF8Encoding and no other state, so the methods can be called in any
 * order.
 */
using System;
using System.Text;
using UnityEngine;


public class CUtilityFunction
{
	public static UTF8Encoding encoding = new UTF8Encoding();

	/// <summary>
	/// 将2个byte转换成short
	/// </summary>
	public static short CombineByteToShort(byte num1, byte num2)
	{
		// num1 becomes the high byte, so (0x12, 0x34) gives 0x1234; a num1 of 0x80 or more yields
		// a negative short, e.g. 0x80 gives -32768.
		return (short)(((num1 << 8) | num2));
	}

	/// <summary>
	/// 将2个ushort转换成int
	/// </summary>
	public static int CombineUshortToInt(ushort num1, ushort num2)
	{
		// num1 fills the high 16 bits, so (1, 2) gives 65538; a num1 of 0x8000 or more makes the
		// int negative.
		return (int)((num1 << 16) | num2);
	}

	/// <summary>
	/// 自动给STRING换行
	/// </summary>
	/// <param name="srcStr">输入的句子，NULL表示没有输入字符串</param>
	/// <param name="lineWordsNum">自动换行间隔</param>
	public static string AutoWrapLine(string srcStr , int lineWordsNum , ref int lineCount )
	{
		if( srcStr == null )
			return null;
		
		string backStr = string.Empty;
		lineCount = 1;
		for( int i = 0 ; i < srcStr.Length ; ++ i )
		{
			// A newline goes before every lineWordsNum-th character, never at the start: "abcde"
			// with 2 gives "ab\ncd\ne" and lineCount 3. A lineWordsNum of zero throws
			// DivideByZeroException once the string has two or more characters.
			if( i > 0 && i % lineWordsNum == 0 )
			{
				backStr += '\n';
				lineCount ++;
			}
			backStr += srcStr[i];
		}
		return backStr;
	}
	/// <summary>
	/// 转换到Int，为空返回0
	/// </summary>
	public static int ParseNullableInt(string value)
	{
		// Null or whitespace-only input returns 0, and any parse failure, overflow included, also
		// returns 0, so a real zero and bad text look the same.
		if ((value == null) || (value.Trim() == string.Empty))
			return 0;
		try
		{
			return Int32.Parse(value);
		}
		catch
		{
			return 0;
		}
	}
	/// <summary>
	/// 转换到Single，为空返回0
	/// </summary>
	public static float ParseNullableSingle(string value)
	{
		if ((value == null) || (value.Trim() == string.Empty))
			return 0f;
		try
		{
			// The invariant culture makes "1.5" parse the same on machines whose locale uses a
			// comma as the decimal separator.
			return Single.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
		}
		catch
		{
			return 0f;
		}
	}
	/// <summary>
	/// 转换到UInt，为空返回0
	/// </summary>
	public static uint ParseNullableUInt(string value)
	{
		if ((value == null) || (value.Trim() == string.Empty))
			return 0;
		try
		{
			// Negative text such as "-1" overflows UInt32 and comes back as 0 through the catch.
			return UInt32.Parse(value);
		}
		catch
		{
			return 0;
		}
	}
	/// <summary>
	/// 转换到UShort，为空返回0
	/// </summary>
	public static ushort ParseNullableUShort(string value)
	{
		if ((value == null) || (value.Trim() == string.Empty))
			return 0;
		try
		{
			return UInt16.Parse(value);
		}
		catch
		{
			return 0;
		}
	}
	/// <summary>
	/// 转换到byte，为空返回0
	/// </summary>
	public static byte ParseNullableByte(string value)
	{
		if ((value == null) || (value.Trim() == string.Empty))
			return 0;
		try
		{
			// Values above 255, such as "300", overflow and return 0.
			return Byte.Parse(value);
		}
		catch
		{
			return 0;
		}
	}
	
	public static string PraseTrimString(string value)
	{
		if ((value == null) || (value.Trim() == string.Empty))
			return String.Empty;
		try
		{
			return value.Trim();
		}
		catch
		{
			return String.Empty;
		}
	}

	/// <summary>
	/// 处理用户输入文本中的特殊字符，防止翻译错误
	/// </summary>
	/// <param name="userInput">用户输入原始文本</param>
	/// <returns>输出可显示文本</returns>
	public static string ProcessUserInputString(string userInput)
	{
		StringBuilder stringBuilder = new StringBuilder(userInput);
		// Each markup token gets a backslash prefix, so "50%" becomes "50\%"; the "~[" and "]~"
		// pairs are escaped as whole two-character tokens.
		stringBuilder.Replace("%", "\\%");
		stringBuilder.Replace("#", "\\#");
		stringBuilder.Replace("~[", "\\~[");
		stringBuilder.Replace("]~", "\\]~");
		return stringBuilder.ToString();
	}

	public static string RemoveNbsp(string input)
	{
		// Replace already removes every occurrence; the recursive pass catches an "&nbsp;" that
		// the removal itself forms, as in "&nb&nbsp;sp;".
		if (input.Contains("&nbsp;"))
		{
			input = input.Replace("&nbsp;", "");
			return RemoveNbsp(input);
		}
		return input;
	}

	

	/// <summary>
	/// 分隔字符串配置数据（格式虽然支持分号分割的序列，但是没有支持序列参数，考虑目前的数据设定而得）
	/// </summary>
	/// <param name="value">分割的字符串</param>
	/// <returns>分割的数组</returns>
	public static string[][] SplitStringWithSemicolonThenComma(string value)
	{
		// The value is split on ';' into groups, then each group on ',', so "1,2;3" gives
		// [["1","2"],["3"]]. Empty pieces are kept, whitespace-only input returns null, and null
		// input throws.
		if (value.Trim().Length <= 0)
			return null;
		char[] st1 = { ';' };
		string[] arrStr = value.Split(st1);
		string[][] resultValue = new string[arrStr.GetLength(0)][];
		int i = 0;
		foreach (string str in arrStr)
		{
			char[] st2 = { ',' };
			resultValue[i] = str.Split(st2);
			i++;
		}
		return resultValue;
	}
	/// <summary>
	/// 分隔字符串配置数据
	/// </summary>
	/// <param name="value">分割的字符串</param>
	/// <returns>分割的数组</returns>
	public static string[] SplitStringWithSomething(string value, string[] splitstr)
	{
		if (value.Trim().Length <= 0)
			return null;

		// Unlike the other splitters, this one drops empty pieces: "a,,b" with {","} gives
		// ["a","b"].
		return value.Split(splitstr, System.StringSplitOptions.RemoveEmptyEntries);
	}
	
	
	/// <summary>
	/// 分隔字符串配置数据
	/// </summary>
	/// <param name="value">分割的字符串</param>
	/// <returns>分割的数组</returns>
	public static string[] SplitString(string value, char cSeparator)
	{
		if (value.Trim().Length <= 0)
			return null;
		char[] st1 = { cSeparator };
		return value.Split(st1);
	}
	/// <summary>
	/// 对数值关联进行Check
	/// </summary>
	/// <typeparam name="T">类型参数，需要继承IComparable类</typeparam>
	/// <param name="value">输入的原始值</param>
	/// <param name="max">最大值</param>
	/// <param name="min">最小值</param>
	/// <returns>返回检查之后的值</returns>
	public static T Clamp<T>(T value, T max, T min) where T : IComparable<T>
	{
		T result = value;
		// Both tests compare the original value, and min is checked last, so if min exceeds max
		// the result is min. Note the argument order is value, max, min: Clamp(15, 10, 0) gives
		// 10.
		if (value.CompareTo(max) > 0)
			result = max;
		if (value.CompareTo(min) < 0)
			result = min;
		return result;
	}
	/// <summary>
	/// 交换函数
	/// </summary>
	public static void Swap<T>(ref T value1, ref T value2) where T : new()
	{
		T tmp;
		tmp = default(T);
		if (tmp == null)
			tmp = new T();
		tmp = value1;
		value1 = value2;
		value2 = tmp;
	}
	/// <summary>
	/// 在递归子结点中找到和所给名字匹配的子结点
	/// </summary>
	public static Transform FindGameObjectTransformByName(Transform root, string strName)
	{
		// Passing true includes inactive descendants, and the root itself is among the results, so
		// the first match in the returned order wins, possibly the root.
		foreach (Transform childTransform in root.GetComponentsInChildren<Transform>(true))
		{
			if (childTransform.name == strName)
			{
				return childTransform;
			}
		}
		return null;
	}

	/// <summary>
	///  对Transform进行初始化:localPosition , localScale , localRotation
	/// </summary>
	public static void TransformReset(Transform transform)
	{
		if(transform != null)
		{
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
			transform.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	///  对Transform进行初始化:localPosition , localScale , localRotation
	/// </summary>
	public static void TransformResetName(Transform transform, string name)
	{
		if(transform != null)
		{
			TransformReset(transform);
			transform.name = name;
		}
	}

	/// <summary>
	/// 复制GameObject之后，将如果使用的是UIWidget，会有偏移，因此需要进行便宜
	/// </summary>
	public static void SetParentAndReset(GameObject child , GameObject parent)
	{
		if (child == null || parent == null){
			Debug.Log ("SetParentAndReset null : child = " + child + "parent =" +parent );
			return;
		}
		// This child is attached to the parent's own parent instead, so that parent must have a
		// parent of its own.
		if( child.name.Equals("prefab_ui_game_panel") ){
			parent = parent.transform.parent.gameObject;
		}		SetParent( child , parent );
		// Setting a parent keeps the world position, so the local position, scale and rotation are
		// reset afterwards to sit exactly at the new parent.
		TransformReset( child.transform );

	}

	public static void SetParent(GameObject child , GameObject parent){
		if (child == null || parent == null){
			return;
		}
		child.transform.parent = parent.transform;
	}

	public static string StringIsNullOrEmpty( string str )
	{
		if( string.IsNullOrEmpty(str) )
		{
			// Null or empty becomes "0"; any other string, whitespace included, passes through
			// unchanged.
			return "0";
		}

		return str;
	}

	public static LayerMask Convert( int startPos , int  endPos )
	{
		int value = 0;
		// Bits from startPos up to but not including endPos are set, with positions wrapping at
		// 32: (8, 10) gives 768. Bits are added rather than ORed, so ranges longer than 32 carry
		// into other bits.
		for( int pos = startPos; pos < endPos; pos++ )
		{
			int t = pos % 32;

			value += 1 << t;
		}

		return (LayerMask)value;
	}
}
