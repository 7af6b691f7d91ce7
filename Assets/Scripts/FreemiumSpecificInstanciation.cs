/*
 * On Awake, it instantiates one copy of the wrapper prefab that AssetLoader.Load returns for the
 * given path.
 */
using UnityEngine;

public class FreemiumSpecificInstanciation : MonoBehaviour
{
    public FreemiumSpecificInstanciation(){}

    // Use this for initialization
    void Awake() 
    {
        Instantiate( AssetLoader.Load<GameObject>("ChartBoost/ChartBoostWrapperFull") );
    }
}
