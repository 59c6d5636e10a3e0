/*
 * Checks the save-data service by writing and reading back a string, an int and a float under one
 * key, probing an unknown key for each type, then saving and reloading. Saving and loading proceed
 * through events: StartTest ends with Save, OnDataSaved triggers Load, and OnDataLoaded verifies
 * the reloaded value and reports the result. SetUp must subscribe both handlers before StartTest
 * for this chain to complete.
 */
using System;
using UnityEngine;

public class SaveDataTest : TestCase {

    public override void SetUp() {
        MGF.saveData.OnDataSavedEvent += OnDataSaved;
        MGF.saveData.OnDataLoadedEvent += OnDataLoaded;
    }

    public override void TearDown() {
        MGF.saveData.OnDataSavedEvent -= OnDataSaved;
        MGF.saveData.OnDataLoadedEvent -= OnDataLoaded;
    }

    public override void StartTest() {
        Debug.Log("START TEST: " + this.ToString());

        TestSetString();
        TestSetInt();
        TestSetFloat();
        // The setters share the key levelProgress, so order matters. TestSetFloat runs last and
        // leaves 4, which is what OnDataLoaded expects after the reload.
        TestSave();
    }

    private void TestSetString() {
        string value = "2";
        try {
            // Writing and reading are in separate try blocks, so a failing setter is logged and
            // the read-back is still attempted.
            MGF.saveData.SetString("levelProgress", value);
        }
        catch(Exception ex) {
            TestFailed("TestSetString failed with exception", ex);
        }
        
        try {
            TestAssert.AreEqual(value, MGF.saveData.GetString("levelProgress"), "TestSetString failed!");
        }
        catch(Exception ex) {
            TestFailed("TestSetString failed with exception", ex);
        }

        bool didThrow = false;
        try {
            // Reading a key that was never set must raise ArgumentException.
            MGF.saveData.GetString("badID");
        }
        catch(ArgumentException ae) {
            didThrow = true;
        }
        catch(Exception ex) {
            TestFailed("TestSetString failed with exception", ex);
        }
        if(!didThrow) {
            TestFailed("TestSetString: Failed to catch ArgumentException with bad ID");
        }
    }

    private void TestSetInt() {
        int value = 3;
        try {
            MGF.saveData.SetInt("levelProgress", value);
        }
        catch(Exception ex) {
            TestFailed("TestSetInt failed with exception", ex);
        }
        
        try {
            TestAssert.AreEqual(value, MGF.saveData.GetInt("levelProgress"), "TestSetInt failed!");
        }
        catch(Exception ex) {
            TestFailed("TestSetInt failed with exception", ex);
        }

        bool didThrow = false;
        try {
            MGF.saveData.GetInt("badID");
        }
        catch(ArgumentException ae) {
            didThrow = true;
        }
        catch(Exception ex) {
            TestFailed("TestSetInt failed with exception", ex);
        }
        if(!didThrow) {
            TestFailed("TestSetInt: Failed to catch ArgumentException with bad ID");
        }
    }

    private void TestSetFloat() {
        float value = 4;
        try {
            MGF.saveData.SetFloat("levelProgress", value);
        }
        catch(Exception ex) {
            TestFailed("TestSetFloat failed with exception", ex);
        }
        
        try {
            // AreEqual takes System.Object, so the boxed floats are compared by value. The 4
            // written as a float must be read back as exactly 4.
            TestAssert.AreEqual(value, MGF.saveData.GetFloat("levelProgress"), "TestSetFloat failed!");
        }
        catch(Exception ex) {
            TestFailed("TestSetFloat failed with exception", ex);
        }

        bool didThrow = false;
        try {
            MGF.saveData.GetFloat("badID");
        }
        catch(ArgumentException ae) {
            didThrow = true;
        }
        catch(Exception ex) {
            TestFailed("TestSetFloat failed with exception", ex);
        }
        if(!didThrow) {
            TestFailed("TestSetFloat: Failed to catch ArgumentException with bad ID");
        }
    }

    private void TestSave() {
        try {
            // Completion is signalled through OnDataSavedEvent, which continues the test in
            // OnDataSaved.
            MGF.saveData.Save();
        }
        catch(Exception ex) {
            TestFailed("TestSave failed with exception", ex);
        }
    }

    private void TestLoad() {
        try {
            MGF.saveData.Load();
        }
        catch(Exception ex) {
            TestFailed("TestLoad failed with exception", ex);
        }
    }

    // ***************************************************************
    // EVENT HANDLER
    // ***************************************************************

    private void OnDataSaved() {
        // Load is requested only after OnDataSavedEvent fires, never directly from StartTest.
        TestLoad();
    }

    private void OnDataLoaded() {
        // 4 is the last value TestSetFloat wrote to levelProgress. Finding it after Load shows the
        // saved float was restored.
        float value = 4;
        TestAssert.AreEqual(value, MGF.saveData.GetFloat("levelProgress"), "TestLoad failed!");

        OnTestFinished();
    }
}
