// Stand-in for the Unity engine: the plain components. There is no camera image, sound device or
// physics engine: a renderer is visible while active, sounds play nothing, colliders are boxes
// around their objects and rigidbodies move by their velocity.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Texture : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Material
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture value) => textures[name] = value;
    }

    public class Renderer : Component
    {
        public Material[] materials = new Material[0];
        public bool isVisible => gameObject.activeInHierarchy;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public enum ForceMode { Force }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;

        // A force acts over one step of the engine's clock.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += force * (Engine.Step / mass);

        // Pushes away from the position, weaker with distance, and not at all past the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            var d = transform.position - explosionPosition;
            if (d.magnitude > explosionRadius) return;
            AddForce(d.normalized * (explosionForce * (1f - d.magnitude / explosionRadius)), mode);
        }
    }

    // Downloads with HttpClient. WWW_BASE, when set, replaces the URL's scheme and host.
    public class WWW
    {
        public string text { get; private set; }
        public string error { get; private set; }
        volatile bool finished;
        public bool isDone => finished;

        public WWW(string url)
        {
            var server = Environment.GetEnvironmentVariable("WWW_BASE");
            if (!string.IsNullOrEmpty(server)) url = server.TrimEnd('/') + new Uri(url).PathAndQuery;
            Task.Run(async () =>
            {
                try
                {
                    using var client = new HttpClient();
                    var response = await client.GetAsync(url);
                    if (response.IsSuccessStatusCode) text = await response.Content.ReadAsStringAsync();
                    else error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                finished = true;
            });
        }
    }

    public class AsyncOperation
    {
        public float progress;
        internal int scene;
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Engine.sceneToLoad = index;
        public static AsyncOperation LoadLevelAsync(int index) => Engine.loading = new AsyncOperation { scene = index };
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }
}

namespace UnityEngine.Advertisements
{
    // Unity Ads stand-in: no ad network is reachable here.
    public static class Advertisement
    {
        public static void Show() => Debug.Log("Unity Ads: interstitial asked for");
    }
}
