// Stand-in for the Unity engine's Animator. The controller is plain data that the host gives:
// ordered states, each with a condition on the parameters. Each frame the first state whose
// condition holds is current; its clip time runs on by deltaTime times speed, the events it
// passes are sent to the scripts on the animator's object, and the clip loops.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimatorState
    {
        public string name;
        public Func<Animator, bool> when;      // null: the default state
        public float length = 1f;
        public bool playToEnd;                 // stays until its clip ends, even when its condition no longer holds
        public (float time, string method)[] events = new (float, string)[0];
        public Dictionary<string, Vector3> pose = new Dictionary<string, Vector3>();   // local positions of named children while it plays
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        public List<AnimatorState> states = new List<AnimatorState>();
        public float speed = 1f;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<Transform, Vector3> resting = new Dictionary<Transform, Vector3>();
        AnimatorState current;
        float time;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
        public void SetLayerWeight(int layerIndex, float weight) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = current?.name };

        internal void Tick(float deltaTime)
        {
            if (current == null || !current.playToEnd || time >= current.length)
            {
                var next = states.FirstOrDefault(s => s.when == null || s.when(this));
                if (next != current)
                {
                    foreach (var r in resting) r.Key.localPosition = r.Value;
                    resting.Clear();
                    current = next;
                    time = 0;
                    if (current != null)
                        foreach (var p in current.pose)
                        {
                            var child = transform.Find(p.Key);
                            resting[child] = child.localPosition;
                            child.localPosition = p.Value;
                        }
                }
                else if (current != null && time >= current.length) time -= current.length;
            }
            if (current == null) return;
            float from = time;
            time += deltaTime * speed;
            foreach (var e in current.events)
                if (e.time >= from && e.time < time) gameObject.Send(e.method, null);
        }
    }
}
