// Stand-in for the Unity engine's UnityEngine.Assertions: a failed check throws AssertionException when
// raiseExceptions is set, and logs an error otherwise.
using System;
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
	public class AssertionException : Exception
	{
		public AssertionException(string message, string userMessage) : base(message + (string.IsNullOrEmpty(userMessage) ? "" : "\n" + userMessage)) { }
	}

	public static partial class Assert
	{
		public static bool raiseExceptions = false;

		static void Fail(string message)
		{
			if (raiseExceptions) throw new AssertionException(message, null);
			Debug.LogError(message);
		}

		static bool IsNullValue(object value) { return value == null || (value is Object o && o == null); }

		public static void IsNull(object value) { if (!IsNullValue(value)) Fail("Value was not Null: " + value); }
		public static void IsNotNull(object value) { if (IsNullValue(value)) Fail("Value was Null"); }
		public static void IsTrue(bool condition) { if (!condition) Fail("Value was False"); }
		public static void IsFalse(bool condition) { if (condition) Fail("Value was True"); }
		public static void AreEqual<T>(T expected, T actual)
		{
			if (!EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are not equal.\nExpected: " + expected + " == " + actual);
		}
		public static void AreNotEqual<T>(T expected, T actual)
		{
			if (EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are equal.\nExpected: " + expected + " != " + actual);
		}
	}
}
