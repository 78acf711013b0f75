using UnityEngine;

public class ModelSelector : GameObjectSelector
{
    /// <summary>
    /// Shows a random model from the given index to the last one.
    /// </summary>
    public void PickRandom(int from)
    {
        PickObject(Random.Range(from, _objects.Count));
    }
}
