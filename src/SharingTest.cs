using System;
using UnityEngine;

/// <summary>
/// Each call only has to return without throwing, except a null image, which must throw
/// ArgumentNullException.
/// </summary>
public class SharingTest : TestCase {
    public override void StartTest() {
        Debug.Log("START TEST: " + this.ToString());
        TestShareText();
        TestShareTextAndImage();
        OnTestFinished();
    }

    private void TestShareText() {
        try {
            MGF.sharing.ShareText("Subject", "Das ist ein Text!");
        }
        catch(Exception ex) {
            TestFailed("TestShareText failed with exception", ex);
        }
    }

    private void TestShareTextAndImage() {
        try {
            MGF.sharing.ShareTextAndImage("Subject", "Das ist ein Text mit Bild!", new Texture2D(4, 4));
        }
        catch(Exception ex) {
            TestFailed("TestShareTextAndImage failed with exception", ex);
        }

        bool didThrow = false;
        try
        {
            MGF.sharing.ShareTextAndImage("Subject", "Das ist ein Text mit Bild!", null);
        }
        catch(ArgumentNullException ane)
        {
            didThrow = true;
        }
        catch(Exception ex)
        {
            TestFailed("TestShareTextAndImage failed with exception", ex);
        }
        if(!didThrow)
        {
            TestFailed("TestShareTextAndImage: Failed to catch ArgumentNullException with null image");
        }
    }
}
