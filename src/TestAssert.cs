using System;
using UnityEngine;
using UnityEngine.Assertions;

public class TestAssert {
    public static TestCase currentTestCase;

    public static void IsNull(object obj, string message="") {
        try {
            Assert.IsNull(obj);
            #if UNITY_EDITOR && TEST_DEBUG
            Debug.Log("IsNull passed");
            #endif
        }
        catch (AssertionException ex) {
            currentTestCase.TestFailed(message, ex);
        }
    } // end IsNull

    public static void IsNotNull(object obj, string message="") {
        try {
            Assert.IsNotNull(obj);
            #if UNITY_EDITOR && TEST_DEBUG
            Debug.Log("IsNotNull passed");
            #endif
        }
        catch (AssertionException ex) {
            currentTestCase.TestFailed(message, ex);
        }
    } // end IsNotNull

    public static void AreEqual(System.Object obj1, System.Object obj2, string message="") {
        try {
            Assert.AreEqual(obj1, obj2);
            #if UNITY_EDITOR && TEST_DEBUG
            Debug.Log("AreEqual passed");
            #endif
        }
        catch (AssertionException ex) {
            currentTestCase.TestFailed(message, ex);
        }
    } // end AreEqual

    public static void AreNotEqual(System.Object obj1, System.Object obj2, string message="") {
        try {
            Assert.AreNotEqual(obj1, obj2);
            #if UNITY_EDITOR && TEST_DEBUG
            Debug.Log("AreNotEqual passed");
            #endif
        }
        catch (AssertionException ex) {
            currentTestCase.TestFailed(message, ex);
        }
    } // end AreNotEqual

    public static void IsFalse(bool condition, string message="") {
        try {
            Assert.IsFalse(condition);
            #if UNITY_EDITOR && TEST_DEBUG
            Debug.Log("IsFalse passed");
            #endif
        }
        catch (AssertionException ex) {
            currentTestCase.TestFailed(message, ex);
        }
    } // end IsFalse

    public static void IsTrue(bool condition, string message="") {
        try {
            Assert.IsTrue(condition);
            #if UNITY_EDITOR && TEST_DEBUG
            Debug.Log("IsTrue passed");
            #endif
        }
        catch (AssertionException ex) {
            currentTestCase.TestFailed(message, ex);
        }
    } // end IsTrue


} // end class TestAssert
