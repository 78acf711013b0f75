using UnityEngine;

namespace StateMachinesExample
{
    /// <summary>
    /// The owner of the sample's positions machine.
    /// </summary>
    public class SamplePlayerController : MonoBehaviour
    {
        [SerializeField]
        Animator _animator;

        #region Properties
        public Animator Animator { get => _animator; }
        #endregion
    }
}
