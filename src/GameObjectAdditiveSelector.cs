public class GameObjectAdditiveSelector : GameObjectSelector
{
}
