// Stand-in for the engine's built-in components, attributes, logging and saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
        [SerializeField]
        Vector3 _center;
        [SerializeField]
        Vector3 _size = Vector3.one;

        public Vector3 center { get => _center; set => _center = value; }
        public Vector3 size { get => _size; set => _size = value; }

        internal (Vector3 min, Vector3 max) WorldBounds()
        {
            var corners = new[] { -0.5f, 0.5f }.SelectMany(x => new[] { -0.5f, 0.5f }.SelectMany(y => new[] { -0.5f, 0.5f }
                .Select(z => transform.TransformPoint(_center + Vector3.Scale(_size, new Vector3(x, y, z)))))).ToList();
            return (new Vector3(corners.Min(c => c.x), corners.Min(c => c.y), corners.Min(c => c.z)),
                new Vector3(corners.Max(c => c.x), corners.Max(c => c.y), corners.Max(c => c.z)));
        }
    }

    static class BoundsExtensions
    {
        internal static bool Overlaps(this (Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
    }

    /// <summary>Keeps its bools and triggers; a trigger reads as a bool that is set.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> _parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => _parameters[name] = value;
        /// <summary>
        /// A trigger stays set until SetBool clears it, unlike Unity, where a transition consumes
        /// it; unknown names are created or read as false without Unity's warning.
        /// </summary>
        public bool GetBool(string name) => _parameters.TryGetValue(name, out bool value) && value;
        public void SetTrigger(string name) => _parameters[name] = true;
    }

    public class ParticleSystem : Component
    {
        [SerializeField]
        float _duration = 1f;
        Color _startColor;

        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule(this);
        /// <summary>
        /// Play only marks the system playing, with no particles, and it stays playing past its
        /// duration until Stop, unlike a non-looping system in Unity.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public struct MainModule
        {
            readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system) { _system = system; }

            public Color startColor { get => _system._startColor; set => _system._startColor = value; }
            public float duration => _system._duration;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
        [SerializeField]
        Camera _worldCamera;

        public Camera worldCamera { get => _worldCamera; set => _worldCamera = value; }
    }

    public class Material : Object
    {
    }

    /// <summary>A screen-space canvas: a rect's world position is its centre in screen pixels.</summary>
    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector3 local = rect.InverseTransformPoint(screenPoint);
            return Math.Abs(local.x) <= rect.sizeDelta.x / 2 && Math.Abs(local.y) <= rect.sizeDelta.y / 2;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Always true here and the camera is ignored, unlike Unity, which returns false when
            // the point cannot reach the rect's plane.
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Kept in a file, one key and value a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> _values;

        public static string FilePath { get; set; } = "player.prefs";

        static Dictionary<string, string> Values => _values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        /// <summary>
        /// A stored value that is not an integer throws here, where Unity's GetInt returns the
        /// default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));

        /// <summary>Forgets what was read, so the file is read again, as at a new launch.</summary>
        public static void Reload() => _values = null;
    }

    public class SerializeField : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so nothing is added, unlike Unity, which adds the required
        /// component.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        [SerializeField]
        string _text = "";

        public string text { get => _text; set => _text = value; }
    }

    public class Image : Behaviour
    {
        [SerializeField]
        float _fillAmount = 1f;

        /// <summary>
        /// Stored as given, unlike Unity, which clamps fillAmount to the range 0 to 1.
        /// </summary>
        public float fillAmount { get => _fillAmount; set => _fillAmount = value; }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public GameObject pointerDrag { get; set; }
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace Cinemachine
{
    using UnityEngine;

    public class CinemachineVirtualCameraBase : MonoBehaviour
    {
        public virtual void ForceCameraPosition(Vector3 pos, Quaternion rot)
        {
            transform.position = pos;
            transform.rotation = rot;
        }
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
    }

    public class CinemachineStateDrivenCamera : CinemachineVirtualCameraBase
    {
        public CinemachineVirtualCameraBase[] ChildCameras =>
            gameObject.GetComponentsInChildren<CinemachineVirtualCameraBase>().Where(c => c != this).ToArray();
    }
}
