// Stand-in for what Unity shows or sounds: these hold state only, nothing is drawn or played.
// AudioSource prints `[audio] play|stop|oneshot <object>`.
using System;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length) Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public float lengthScale = 1;
    }

    public class ParticleSystem : Component
    {
        public float startSpeed = 5;
        public Color startColor = Color.white;
        public void Play(bool withChildren = true) { }
        public void Pause(bool withChildren = true) { }
    }

    public class Light : Behaviour { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                foreach (var c in Engine.LiveComponents())
                    if (c is Camera cam && cam.isActiveAndEnabled && cam.CompareTag("MainCamera")) return cam;
                return null;
            }
        }

        // A perspective ray from the camera through the screen point.
        public Ray ScreenPointToRay(Vector3 point)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((2 * point.x / Screen.width - 1) * tan * aspect, (2 * point.y / Screen.height - 1) * tan, 1);
            // The ray starts at the camera's position, while Unity's perspective ray starts on the
            // near clip plane.
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class GUIElement : Behaviour { }

    public class GUITexture : GUIElement
    {
        public Rect pixelInset;
        public Color color = Color.white;
        public Texture texture;
        public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;

        public void Play() => Console.WriteLine("[audio] play " + name);
        public void Stop() => Console.WriteLine("[audio] stop " + name);
        /// <summary>
        /// The clip argument is ignored and only the object's name is printed, while Unity plays
        /// the given clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("[audio] oneshot " + name);
    }
}
