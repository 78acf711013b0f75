/*
 * Base for card views: setting Card or randomizing it redraws the icon from the card type and the
 * value display from the card value. It then calls a hook that subclasses can override to react
 * after each redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardScriptBase : MonoBehaviour
{
    [SerializeField]
    Card _card;

    [SerializeField]
    protected GameObjectSelector _icon;

    [SerializeField]
    protected ValueUpdater _value;

    #region Properties

    public Card Card
    {
        get
        {
            return _card;
        }

        set
        {
            _card = value;
            UpdateVisuals();
        }
    }
    #endregion

    public void Randomize()
    {
        // The card is randomized with the game's attack card probability, then the visuals are
        // redrawn.
        _card.Randomize(GameManager.PROBABILITYOFATTACKCARD);
        UpdateVisuals();
    }

    void UpdateVisuals()
    {
        // The card type's integer value is used as the icon index, so the selector's objects must
        // follow the enum order.
        _icon.PickObject((int)_card.Type);
        UpdateCardValue();
        AfterVisualUpdated();
    }

    void UpdateCardValue()
    {
        _value.UpdateValue(_card.Value);
    }

    protected virtual void AfterVisualUpdated()
    {

    }
}
