using UnityEngine;

/// <summary>
/// The level's insect spawner.
/// </summary>
public class InsectsLocus : MonoBehaviour
{
    public Fps fps = new Fps();

    void InvokeRandomTask()
    {
    }
}
