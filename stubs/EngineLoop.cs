// Stand-in for the Unity engine: its frame loop, which the host (example/) and the tests drive. Not a Unity class.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A GUI call of the last frame, with its rect on the screen and its rotation in degrees.</summary>
    public record GuiItem(string kind, Rect rect, string content, float rotation);

    public static class EngineLoop
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<GuiItem> drawn = new List<GuiItem>();
        /// <summary>The scene that Application.LoadLevel asked for, for the host to load.</summary>
        public static string sceneAsked;
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>A template for Instantiate: kept out of the scene.</summary>
        public static GameObject Prefab(string name)
        {
            var template = new GameObject(name);
            objects.Remove(template);
            return template;
        }

        /// <summary>Unloads the scene: its objects are destroyed and their coroutines end.</summary>
        public static void Clear()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            coroutines.Clear();
            destroying.Clear();
            drawn.Clear();
        }

        /// <summary>Runs one frame of the given length with that frame's input, then ends the destroyed objects.</summary>
        public static void Frame(float length, KeyCode? keyUp = null, Vector2? click = null, params Touch[] touches)
        {
            Time.deltaTime = length * Time.timeScale;
            Time.elapsed += Time.deltaTime;
            Input.keyUp = keyUp;
            Input.touches = touches;
            GUI.click = click;
            objects.Where(o => o.Active).ToList().ForEach(Wake);
            foreach (var body in Live<Rigidbody>())
            {
                body.transform.position.x += body.velocity.x * Time.deltaTime;
                body.transform.position.y += body.velocity.y * Time.deltaTime;
                body.transform.position.z += body.velocity.z * Time.deltaTime;
            }
            foreach (var script in Live<MonoBehaviour>().Where(Enabled))
            {
                if (!script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
                Call(script, "Update");
            }
            foreach (var routine in coroutines.ToList())
            {
                if (routine.owner.gameObject.destroyed)
                    coroutines.Remove(routine);
                else if (Time.elapsed >= routine.resumeAt)
                    Step(routine);
            }
            drawn.Clear();
            foreach (var script in Live<MonoBehaviour>().Where(Enabled))
            {
                GUI.matrix = Matrix4x4.identity;
                Call(script, "OnGUI");
            }
            destroying.ForEach(Remove);
            destroying.Clear();
        }

        static List<T> Live<T>()
        {
            return objects.Where(o => o.Active).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        static bool Enabled(MonoBehaviour script)
        {
            return script.enabled && script.gameObject.Active;
        }

        static void Remove(GameObject gone)
        {
            if (gone is null || gone.destroyed)
                return;
            var children = objects.Where(o => ReferenceEquals(o.transform.parent, gone.transform)).ToList();
            gone.destroyed = true;
            objects.Remove(gone);
            children.ForEach(Remove);
        }

        internal static void Wake(GameObject o)
        {
            foreach (var script in o.components.OfType<MonoBehaviour>().Where(s => !s.awake).ToList())
            {
                script.awake = true;
                Call(script, "Awake");
            }
        }

        /// <summary>Calls a script's message method, if it has one; like Unity, an exception in it is logged.</summary>
        internal static void Call(MonoBehaviour script, string methodName)
        {
            var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            if (coroutine.routine.MoveNext())
                coroutine.resumeAt = Time.elapsed + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
            else
                coroutines.Remove(coroutine);
        }

        /// <summary>Records a GUI call with its rect mapped by GUI.matrix, and returns that screen rect.</summary>
        internal static Rect Draw(string kind, Rect position, string content)
        {
            var m = GUI.matrix.m;
            var center = System.Numerics.Vector2.Transform(new System.Numerics.Vector2(position.center.x, position.center.y), m);
            float width = position.width * new System.Numerics.Vector2(m.M11, m.M12).Length();
            float height = position.height * new System.Numerics.Vector2(m.M21, m.M22).Length();
            var screen = new Rect(center.X - width / 2, center.Y - height / 2, width, height);
            drawn.Add(new GuiItem(kind, screen, content, System.MathF.Atan2(m.M12, m.M11) * 180 / System.MathF.PI));
            return screen;
        }
    }
}
