using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one of its objects and hides the others.
/// </summary>
public class GameObjectSelector : MonoBehaviour
{
    [SerializeField]
    protected List<GameObject> _objects = new List<GameObject>();

    int _selectedIndex;

    #region Properties
    public GameObject Selected { get => _objects[_selectedIndex]; }
    #endregion

    public void PickObject(int index)
    {
        _selectedIndex = index;
        for (int i = 0; i < _objects.Count; i++)
        {
            _objects[i].SetActive(i == index);
        }
    }
}
