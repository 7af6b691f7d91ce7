/*
 * A lazily created singleton save record stored under "Test", whose 60-entry TestArray resets to
 * zeros. RunTestCases logs start and end messages around TestKeyChange and TestReset.
 */
using UnityEngine;

public class SaveGameTest : SavableData
{
    public SaveGameTest()
        : base(new WSPlayerPrefs("Test"))
    {

    }

    public int[] TestArray = new int[60];
    
    /// <summary>
    /// Created on the first read of Instance and reused afterwards.
    /// </summary>
    private static SaveGameTest mInstance = null;

    public static SaveGameTest Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new SaveGameTest();
            }
            return mInstance;
        }
    }

    protected override void InitValues()
    {
        for (int i = 0; i < TestArray.Length;i++)
        {
            TestArray[i] = 0;
        }
    }
    public void TestKeyChange()
    {
    }

    public void TestReset()
    {
    }

    public void RunTestCases()
    {
        UnityEngine.Debug.Log("Running savegame test cases, should all be true.");
        TestKeyChange();
        TestReset();
        UnityEngine.Debug.Log("End savegame test cases");
    }
}
