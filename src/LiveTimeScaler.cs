/*
 * Reads and writes Unity's global time scale through one property.
 */
using UnityEngine;

public class LiveTimeScaler : MonoBehaviour
{
    #region Properties
    public float TimeMultiplier { get => Time.timeScale; set => Time.timeScale = value; }
    #endregion
}
