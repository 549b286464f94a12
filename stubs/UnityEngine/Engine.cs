// The stand-in engine's driver for the host and the tests: frames, restarts, the renderer listing (not in Unity).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames of the stand-in engine. A frame: Start of new scripts, fixed steps (FixedUpdate, then
    /// Physics2D.Step), Update, WWW and PlayFab answers, coroutines, Invoke timers, animators, tweens, end-of-frame coroutines,
    /// removal of destroyed objects, pending scene loads.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<Object> s_DestroyQueue = new List<Object>();
        internal static bool s_InFrame, s_Building, s_Loading, s_Eof;
        static readonly List<MonoBehaviour> s_Updates = new List<MonoBehaviour>(), s_Fixed = new List<MonoBehaviour>();
        static readonly List<Animator> s_Animators = new List<Animator>();
        static readonly List<Component> s_StartQueue = new List<Component>(), s_Pending = new List<Component>();

        /// <summary>Runs one frame of 1/60 s (deltaTime scaled by Time.timeScale).</summary>
        public static void Frame()
        {
            if (s_InFrame) throw new InvalidOperationException("Engine.Frame() is already running.");
            s_InFrame = true;
            try
            {
                FlushDestroys();
                Time.BeginFrame();
                Input.BeginFrame();
                RunStarts();
                for (float fdt = Time.fixedDeltaTime; fdt > 0f && Time.s_FixedTime + fdt <= Time.s_Time + 1e-6;)
                {
                    Time.s_FixedTime += fdt;
                    Time.s_InFixed = true;
                    Each(s_Fixed, mb => mb.m_FixedUpdate);
                    Messages.Run(() => Physics2D.Step(fdt));
                    Time.s_InFixed = false;
                }
                RunStarts();
                Each(s_Updates, mb => mb.m_Update);
                WWW.Settle();
                global::PlayFab.PlayFabClientAPI.Deliver();
                Coroutines.Pass(false);
                Coroutines.RunInvokes();
                foreach (Animator a in s_Animators.ToArray()) if (a.m_OnEnabled) a.Advance(Time.deltaTime);
                Messages.Run(() => global::DG.Tweening.DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime));
                s_Eof = true;
                Coroutines.Pass(true);
                s_Eof = false;
                FlushDestroys();
                SceneManagement.SceneManager.RunQueue();
                s_Updates.RemoveAll(m => m.m_Destroyed);
                s_Fixed.RemoveAll(m => m.m_Destroyed);
                s_Animators.RemoveAll(a => a.m_Destroyed);
            }
            finally { s_InFrame = s_Eof = Time.s_InFixed = false; }
        }

        static void Each(List<MonoBehaviour> list, Func<MonoBehaviour, Action> message)
        {
            foreach (MonoBehaviour mb in list.ToArray()) if (mb.m_OnEnabled && mb.m_Started) Messages.Run(message(mb));
        }

        /// <summary>Runs frames until that much unscaled time has passed.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / Time.k_FrameStep - 1e-3); i > 0; i--) Frame();
        }

        /// <summary>
        /// "The game restarted": destroys every object (DontDestroyOnLoad ones too), stops coroutines and
        /// Invoke timers, kills tweens, resets Time and Input. PlayerPrefs and the PlayFab server stay.
        /// </summary>
        public static void Restart()
        {
            if (s_InFrame) throw new InvalidOperationException("Engine.Restart() inside a frame.");
            for (int i = 0; i < 3 && s_Roots.Count > 0; i++)
            {
                Array.ForEach(s_Roots.ToArray(), Kill);
                FlushDestroys();
            }
            foreach (var list in new System.Collections.IList[] { s_Roots, s_Updates, s_Fixed, s_Animators, s_StartQueue, s_Pending, s_DestroyQueue }) list.Clear();
            Coroutines.Clear();
            SceneManagement.SceneManager.Clear();
            Messages.Run(() => global::DG.Tweening.DOTween.KillAll());
            Time.Reset();
            Input.Reset();
            global::PlayFab.PlayFabClientAPI.ForgetAllCredentials();
        }

        /// <summary>"A fresh install": Restart, with PlayerPrefs, the PlayFab server and the opened URLs emptied.</summary>
        public static void Reset()
        {
            Restart();
            PlayerPrefs.DeleteAll();
            global::PlayFab.PlayFabServer.Reset();
            Application.openedURLs.Clear();
            Debug.loggedExceptions.Clear();
        }

        /// <summary>The first active GameObject with that name, in hierarchy order; null if none.</summary>
        public static GameObject Find(string name)
        {
            GameObject found = null;
            Walk(go => { if (found == null && go.name == name) found = go; });
            return found;
        }

        /// <summary>
        /// Clicks the named active object: its Button's onClick (if interactable), or else the pointer down, up
        /// and click handlers of its components. False if no such object is active.
        /// </summary>
        public static bool Click(string name)
        {
            GameObject go = Find(name);
            var button = go != null ? go.GetComponent<UI.Button>() : null;
            if (button != null && button.interactable && button.isActiveAndEnabled) Messages.Run(button.onClick.Invoke);
            else if (go != null && button == null)
            {
                var data = new PointerEventData((EventSystem)null);
                foreach (var h in go.GetComponents<IPointerDownHandler>()) Messages.Run(() => h.OnPointerDown(data));
                foreach (var h in go.GetComponents<IPointerUpHandler>()) Messages.Run(() => h.OnPointerUp(data));
                foreach (var h in go.GetComponents<IPointerClickHandler>()) Messages.Run(() => h.OnPointerClick(data));
            }
            return go != null;
        }

        /// <summary>Sets the named active InputField's text (its setter fires onValueChanged), then fires onEndEdit.</summary>
        public static bool Type(string name, string text)
        {
            GameObject go = Find(name);
            var field = go != null ? go.GetComponent<UI.InputField>() : null;
            if (field == null) return false;
            field.text = text;
            Messages.Run(() => field.onEndEdit.Invoke(text));
            return true;
        }

        /// <summary>The renderer listing: every active object, indented by depth, with the text it shows.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            Walk(go =>
            {
                for (Transform p = go.transform.m_Parent; p != null; p = p.m_Parent) sb.Append("  ");
                sb.Append(go.name);
                var text = go.GetComponent<UI.Text>();
                var field = go.GetComponent<UI.InputField>();
                if (text != null && text.enabled) sb.Append(": \"").Append(text.text).Append('"');
                else if (field != null) sb.Append(": [").Append(field.text).Append(']');
                sb.Append('\n');
            });
            return sb.ToString();
        }

        /// <summary>Visits the active objects of the loaded scenes in hierarchy order.</summary>
        internal static void Walk(Action<GameObject> visit)
        {
            foreach (GameObject root in s_Roots.ToArray()) Tree(root, true).ForEach(visit);
        }

        /// <summary>The object and its children, depth first (only active ones if activeOnly).</summary>
        internal static List<GameObject> Tree(GameObject go, bool activeOnly, List<GameObject> list = null)
        {
            list = list ?? new List<GameObject>();
            if (activeOnly && !go.activeInHierarchy) return list;
            list.Add(go);
            foreach (Transform t in go.transform.m_Children) Tree(t.m_GameObject, activeOnly, list);
            return list;
        }

        internal static Component NewComponent(Type type, GameObject go)
        {
            Component.s_Next = go;
            var c = (Component)Activator.CreateInstance(type, true);
            Component.s_Next = null;
            c.m_GameObject = go;
            go.m_Components.Add(c);
            var mb = c as MonoBehaviour;
            if (mb != null && (mb.m_Update = Messages.Bind(mb, "Update")) != null) s_Updates.Add(mb);
            if (mb != null && (mb.m_FixedUpdate = Messages.Bind(mb, "FixedUpdate")) != null) s_Fixed.Add(mb);
            if (c is Animator) s_Animators.Add((Animator)c);
            return c;
        }

        /// <summary>
        /// Brings the component's messages in line with its state: Awake the first time its object is active
        /// (after the builder while a scene is built), then OnEnable/OnDisable as it gets active and enabled or
        /// not. Deactivation stops its coroutines.
        /// </summary>
        internal static void Refresh(Component c)
        {
            GameObject go = c.m_GameObject;
            if (c.m_Destroyed) return;
            if (!go.activeInHierarchy) (c as MonoBehaviour)?.StopAllCoroutines();
            else if (!c.m_Awoken)
            {
                if (s_Building) { s_Pending.Add(c); return; }
                c.m_Awoken = true;
                Messages.Send(c, "Awake");
                if (c.m_Destroyed || !go.activeInHierarchy) return;
            }
            bool want = go.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).m_Enabled);
            if (want == c.m_OnEnabled) return;
            c.m_OnEnabled = want;
            if (want && c is MonoBehaviour && !c.m_Started && !c.m_StartQueued) { c.m_StartQueued = true; s_StartQueue.Add(c); }
            Messages.Send(c, want ? "OnEnable" : "OnDisable");
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (GameObject g in Tree(go, false)) Array.ForEach(g.m_Components.ToArray(), Refresh);
        }

        static void RunStarts()
        {
            while (s_StartQueue.Count > 0)
            {
                Component[] queue = s_StartQueue.ToArray();
                s_StartQueue.Clear();
                foreach (Component c in queue)
                {
                    c.m_StartQueued = false;
                    if (c.m_Started || !c.m_OnEnabled) continue;
                    c.m_Started = true;
                    var routine = Messages.Send(c, "Start") as System.Collections.IEnumerator;
                    if (routine != null && c.m_OnEnabled) ((MonoBehaviour)c).StartCoroutine(routine);
                }
            }
        }

        internal static void FlushDestroys()
        {
            for (int i = 0; i < s_DestroyQueue.Count; i++) Kill(s_DestroyQueue[i]);
            s_DestroyQueue.Clear();
        }

        /// <summary>Destroys at once: OnDisable and OnDestroy, children too.</summary>
        internal static void Kill(Object o)
        {
            var go = o as GameObject;
            if (!Object.Alive(o)) return;
            if (go != null)
            {
                go.transform.Detach();
                List<GameObject> all = Tree(go, false);
                all.ForEach(g => g.m_Dying = true);
                foreach (GameObject g in all) Array.ForEach(g.m_Components.ToArray(), KillComponent);
                all.ForEach(g => g.m_Destroyed = true);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (o is Component) { KillComponent((Component)o); ((Component)o).m_GameObject.m_Components.Remove((Component)o); }
            else o.m_Destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c.m_OnEnabled) { c.m_OnEnabled = false; Messages.Send(c, "OnDisable"); }
            if (c.m_Awoken) Messages.Send(c, "OnDestroy");
            c.m_Destroyed = true;
            (c as MonoBehaviour)?.StopAllCoroutines();
        }

        /// <summary>Destroys the objects not kept by DontDestroyOnLoad, runs the builder, then Awake/OnEnable.</summary>
        internal static void LoadScene(Action build)
        {
            s_Loading = true;
            s_Roots.FindAll(go => !go.m_Keep).ForEach(Kill);
            FlushDestroys();
            s_Building = true;
            Messages.Run(build);
            s_Building = false;
            for (int i = 0; i < s_Pending.Count; i++) Refresh(s_Pending[i]);
            s_Pending.Clear();
            FlushDestroys();
            s_Loading = false;
        }

        /// <summary>
        /// Instantiate: copies a GameObject with its components and children (references inside the copied
        /// hierarchy point to the copies), then Awake/OnEnable on the active copies.
        /// </summary>
        internal static Object Copy(Object original, Transform parent, bool worldStays, Tuple<Vector3, Quaternion> pose)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original is Component ? ((Component)original).m_GameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var comps = new List<Component>();
            GameObject dst = CloneTree(src, map, comps);
            foreach (Component c in comps)
            {
                Serializer.CopyFields(c, map[c], map, 0);
                if (c is Behaviour) ((Behaviour)map[c]).m_Enabled = ((Behaviour)c).m_Enabled;
            }
            dst.name = src.name + "(Clone)";
            pose = pose ?? Tuple.Create(src.transform.position, src.transform.rotation);
            dst.transform.Attach(parent);
            if (parent == null || worldStays) { dst.transform.position = pose.Item1; dst.transform.rotation = pose.Item2; }
            RefreshTree(dst);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> comps)
        {
            var dst = new GameObject(src.name, src.transform is RectTransform, false) { tag = src.tag, layer = src.layer, m_ActiveSelf = src.m_ActiveSelf };
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.CopyFrom(src.transform);
            foreach (Component c in src.m_Components)
                if (!(c is Transform)) { map[c] = NewComponent(c.GetType(), dst); comps.Add(c); }
            foreach (Transform child in src.transform.m_Children) CloneTree(child.m_GameObject, map, comps).transform.Attach(dst.transform);
            return dst;
        }
    }
}
