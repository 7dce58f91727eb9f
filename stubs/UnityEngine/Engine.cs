// Stand-in for Unity's engine: the player loop that the host drives one frame at a time, with object
// lifetimes, messages, copies and scene loads, written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool inEndOfFrame;
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static int suspended;

        public static void Frame()
        {
            Input.BeginFrame();
            Time.frameCount++;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabledState && !b.started))
            {
                if (!behaviour.destroyed && behaviour.enabledState)
                {
                    behaviour.started = true;
                    if (Send(behaviour, "Start") is IEnumerator routine)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }
            // Only Update is sent each frame, so behaviours here never receive the FixedUpdate and
            // LateUpdate messages that Unity sends.
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                if (!behaviour.destroyed && behaviour.enabledState)
                {
                    Send(behaviour, "Update");
                }
            }
            try
            {
                DG.Tweening.DOTween.ManualUpdate(Time.deltaTime, Time.deltaTime);
            }
            catch (Exception e)
            {
                Report(e);
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.ReadyInUpdate)
                {
                    coroutine.Step();
                }
            }
            // Triggers are checked once per frame, after Update, tweens and coroutines, whereas
            // Unity reports them from its fixed-timestep physics step, which runs before Update.
            CheckTriggers();
            inEndOfFrame = true;
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.ReadyAtEndOfFrame)
                {
                    coroutine.Step();
                }
            }
            inEndOfFrame = false;
            coroutines.RemoveAll(c => c.done);
            foreach (Object obj in destroyQueue.ToArray())
            {
                DestroyNow(obj);
            }
            destroyQueue.Clear();
            SceneManager.ProcessPendingLoad();
        }

        public static void MakePrefab(GameObject go)
        {
            go.isAsset = true;
        }

        public static void LoadScene(string sceneName, Action build)
        {
            foreach (GameObject go in objects.ToArray())
            {
                DestroyNow(go);
            }
            destroyQueue.Clear();
            coroutines.Clear();
            touching.Clear();
            Console.WriteLine("[scene] " + sceneName);
            suspended++;
            try
            {
                build();
            }
            finally
            {
                suspended--;
            }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray())
            {
                Refresh(go);
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static List<GameObject> SceneObjects()
        {
            return objects.Where(o => o.activeInHierarchy).ToList();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return SceneObjects().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Refresh(GameObject go)
        {
            if (suspended > 0 || go.destroyed)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (active && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
                bool shouldEnable = active && behaviour.enabled && !behaviour.destroyed;
                if (shouldEnable != behaviour.enabledState)
                {
                    behaviour.enabledState = shouldEnable;
                    Send(behaviour, shouldEnable ? "OnEnable" : "OnDisable");
                }
                if (!active)
                {
                    behaviour.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform)
            {
                Refresh(child.gameObject);
            }
        }

        internal static object Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = FindMessage(behaviour.GetType(), message);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        private static MethodInfo FindMessage(Type type, string message)
        {
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message);
                }
                messages[(type, message)] = method;
            }
            return method;
        }

        internal static void Report(Exception e)
        {
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }

        internal static void QueueDestroy(Object obj)
        {
            destroyQueue.Add(obj);
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent here, unlike Unity, which calls both on the
        /// behaviours it destroys.
        /// </summary>
        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                (component as MonoBehaviour)?.StopAllCoroutines();
            }
        }

        private static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component component in go.components)
            {
                component.destroyed = true;
                (component as MonoBehaviour)?.StopAllCoroutines();
            }
            foreach (Transform child in go.transform.children)
            {
                DestroyTree(child.gameObject);
            }
        }

        /// <summary>
        /// Any newly overlapping pair of enabled colliders on different objects fires
        /// OnTriggerEnter2D on the receiver's enabled behaviours. Unity also needs a trigger
        /// collider and a Rigidbody2D, sends the message to disabled behaviours too, and sends
        /// OnTriggerStay2D and OnTriggerExit2D, which never happen here.
        /// </summary>
        private static void CheckTriggers()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D receiver in colliders)
            {
                MonoBehaviour[] listeners = receiver.GetComponents<MonoBehaviour>()
                    .Where(b => b.enabledState && FindMessage(b.GetType(), "OnTriggerEnter2D") != null).ToArray();
                if (listeners.Length == 0)
                {
                    continue;
                }
                foreach (Collider2D other in colliders)
                {
                    if (other.gameObject == receiver.gameObject || !receiver.Overlaps(other))
                    {
                        continue;
                    }
                    now.Add((receiver, other));
                    if (!touching.Contains((receiver, other)))
                    {
                        foreach (MonoBehaviour listener in listeners)
                        {
                            Send(listener, "OnTriggerEnter2D", other);
                        }
                    }
                }
            }
            touching = now;
        }

        internal static T Copy<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone;
            suspended++;
            try
            {
                clone = CloneTree(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToArray())
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
                clone.name = source.name + "(Clone)";
                if (position.HasValue)
                {
                    clone.transform.position = position.Value;
                    clone.transform.rotation = rotation.Value;
                }
            }
            finally
            {
                suspended--;
            }
            Refresh(clone);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, active = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                go.Attach(copy);
                map[component] = copy;
            }
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType)
                        || !(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        continue;
                    }
                    field.SetValue(target, CopyValue(field.GetValue(source), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            // Any other reference, such as an instance of a Serializable class, stays shared with
            // the original here, whereas Unity's Instantiate gives the clone its own copy.
            return value;
        }
    }
}
