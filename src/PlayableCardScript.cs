/*
 * Hand card that the player drags across the UI canvas. A drag starts only if the player may play
 * a card; otherwise a bad-action feedback plays and the drag is cancelled. While dragging, the
 * card is moved under its parent's parent and follows the pointer. On release it returns to its
 * original parent, and it is played if the pointer is over the drop zone.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayableCardScript : CardScriptBase, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    Vector2 _initPos;
    RectTransform _transform;
    Transform _parent;
    Camera _cam;
    CanvasReferences _canvasRef;
    Canvas _canvas;

    PlayerController _player;

    void Awake()
    {
        GameManager _gm = GameManager.Instance;
        _player = _gm.Player;
        _canvasRef = _gm.Ui;
        _canvas = _canvasRef.Canvas;
        _cam = _canvas.worldCamera;
        _transform = transform as RectTransform;
        _parent = _transform.parent;
        _initPos = _transform.anchoredPosition;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (_player.CanPlayCard)
        {
            _transform.parent = _parent.parent;
            SnapToTouch(eventData);
        }
        else
        {
            _canvasRef.BadAction.Play();
            // Clearing pointerDrag stops the event system from sending further drag events to this
            // card.
            eventData.pointerDrag = null;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        SnapToTouch(eventData);
    }

    void SnapToTouch(PointerEventData eventData)
    {
        Vector2 _newPos;
        // Converts the screen point to canvas-local coordinates with the canvas camera, then back
        // to world space to place the card under the pointer.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_canvas.transform as RectTransform, eventData.position, _canvas.worldCamera, out _newPos);
        _transform.position = _canvas.transform.TransformPoint(_newPos);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        _transform.parent = _parent;
        if (RectTransformUtility.RectangleContainsScreenPoint(_canvasRef.DropZone,eventData.position,_cam))
        {
            _player.PlayFromUI(this);
        }
    }
}
