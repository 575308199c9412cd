// Unity引擎的替身（stand-in for the Unity engine）：没有渲染、物理、编辑器和资源文件，
// 只有src/、example/和tests/调用的成员。场景、帧循环和输入由example/的宿主负责。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// 所有引擎对象的基类
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// 复制整棵物体树：组件的字段一并复制，树内的引用指向复制品
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            Clone(root.transform, null, copies).name = root.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Transform || pair.Key is GameObject)
                {
                    continue;
                }
                // 同Unity的序列化：值、字符串和引擎对象被复制，其余引用保持新组件自己的初值
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    if (value is Object && copies.ContainsKey((Object)value))
                    {
                        value = copies[(Object)value];
                    }
                    // Only public fields are copied, and lists keep the new component's initial
                    // value, unlike Unity, which also copies [SerializeField] private fields and
                    // lists of serializable values.
                    if (value is Object || value is string || (value != null && value.GetType().IsValueType))
                    {
                        field.SetValue(pair.Value, value);
                    }
                }
            }
            return (T)copies[original];
        }

        static GameObject Clone(Transform original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.gameObject.name);
            copy.activeSelf = original.gameObject.activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.localPosition;
            copies[original.gameObject] = copy;
            copies[original] = copy.transform;
            foreach (Component component in original.gameObject.components.Skip(1))
            {
                copies[component] = copy.AddComponent(component.GetType());
            }
            foreach (Transform child in original.children)
            {
                Clone(child, copy.transform, copies);
            }
            return copy;
        }

        /// <summary>
        /// Destruction is immediate and a destroyed component stays in its object's list, unlike
        /// Unity, which destroys at frame end and removes the component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                GameObject.scene.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
                go.transform.children.ToList().ForEach(child => Destroy(child.gameObject));
            }
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            return GameObject.scene.Where(go => includeInactive || go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; internal set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            scene.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only sets the flag, unlike Unity, which also sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(string type)
        {
            return components.Find(c => c.GetType().Name == type);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Awake is not called here, unlike Unity, which calls it during AddComponent on an active
        /// object; here the host sends it next frame.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// 只有位置，没有旋转和缩放；位置跟随父物体
    /// </summary>
    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        /// <summary>
        /// Matches only a direct child's name, unlike Unity, which also takes a slash-separated
        /// path.
        /// </summary>
        public Transform Find(string childName)
        {
            return children.Find(child => child.name == childName);
        }

        /// <summary>
        /// 绕过point、方向为axis的轴转angle度；绕Vector3.up正转时+z转向+x
        /// </summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Vector3 v = position - point;
            double radian = angle * Math.PI / 180;
            float cos = (float)Math.Cos(radian), sin = (float)Math.Sin(radian);
            float dot = axis.x * v.x + axis.y * v.y + axis.z * v.z;
            Vector3 cross = new Vector3(axis.y * v.z - axis.z * v.y, axis.z * v.x - axis.x * v.z, axis.x * v.y - axis.y * v.x);
            // Only position moves, unlike Unity, which also rotates the object.
            position = point + v * cos + cross * sin + axis * (dot * (1 - cos));
        }

        /// <summary>
        /// Empty body: unlike Unity, the transform does not turn toward the point.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black
        {
            get { return new Color(0, 0, 0); }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    /// <summary>
    /// deltaTime由宿主每帧设置
    /// </summary>
    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.WriteLine(format, args);
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new shader, unlike Unity, which returns null for a shader it cannot
        /// find.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader.name;
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            return colors.TryGetValue(propertyName, out Color color) ? color : default(Color);
        }
    }

    public class Renderer : Component
    {
        Material sharedMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" };
        Material instance;

        /// <summary>
        /// 第一次读取时复制共享材质，命名为“名字 (Instance)”
        /// </summary>
        public Material material
        {
            get { return instance ?? (instance = new Material(sharedMaterial.shader) { name = sharedMaterial.name + " (Instance)" }); }
            set { instance = value; }
        }
    }

    public class Light : Component
    {
        public Color color;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
    }

    public class Camera : Component
    {
        public static Camera main
        {
            // Returns the first camera on an active object whatever its tag, unlike Unity, which
            // wants the MainCamera tag.
            get { return FindObjectsOfType<Camera>().FirstOrDefault(); }
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>
    /// 文本资源来自输出目录的Resources/路径.json；预制体由宿主用Add放入
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out Object asset))
            {
                return asset as T;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } as T : null;
        }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new CallbackResolver() };

        /// <summary>
        /// Newtonsoft also fills properties and dictionaries, unlike Unity's JsonUtility, which
        /// fills only serializable fields.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        /// <summary>
        /// 反序列化出的每个ISerializationCallbackReceiver都调用OnAfterDeserialize
        /// </summary>
        class CallbackResolver : DefaultContractResolver
        {
            protected override JsonContract CreateContract(Type objectType)
            {
                JsonContract contract = base.CreateContract(objectType);
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
                {
                    contract.OnDeserializedCallbacks.Add((o, context) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                }
                return contract;
            }
        }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting and does not end the process, unlike a Unity player, which closes.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call)
        {
            calls += call;
        }

        public void Invoke(T0 arg0)
        {
            calls?.Invoke(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Scrollbar : MonoBehaviour
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float current;

        /// <summary>
        /// 设置值时调用onValueChanged
        /// </summary>
        public float value
        {
            get { return current; }
            set
            {
                current = value;
                // Fires on every set, unlike Unity, which skips the event when the value is
                // unchanged.
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEditor
{
    using System;

    public static class EditorUtility
    {
        /// <summary>
        /// 文件对话框：打印标题，用户在标准输入中输入路径（输入结束时为""）
        /// </summary>
        public static string OpenFilePanel(string title, string directory, string extension)
        {
            // directory and extension are ignored, unlike Unity's dialog, which opens there and
            // filters by extension.
            Console.WriteLine(title);
            return Console.ReadLine() ?? "";
        }
    }
}
