using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Small helpers for building scene objects the way Unity's scene files hold them.
    /// </summary>
    public static class Kit
    {
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                // As a scene file holds it: at the parent's origin.
                go.transform.parent = parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
            }
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(GameObject go) where T : Component
        {
            return go.AddComponent<T>();
        }

        /// <summary>A child object holding one component.</summary>
        public static T Child<T>(string name, GameObject parent, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        /// <summary>A button (tk2dUIItem) named name that sends method to target when tapped.</summary>
        public static tk2dUIItem Button(string name, GameObject parent, Component target, string method)
        {
            tk2dUIItem item = Child<tk2dUIItem>(name, parent);
            item.sendMessageTarget = target.gameObject;
            item.SendMessageOnClickMethodName = method;
            return item;
        }

        public static tk2dTextMesh Text(string name, GameObject parent, string text = "")
        {
            tk2dTextMesh mesh = Child<tk2dTextMesh>(name, parent);
            mesh.text = text;
            Add<MeshRenderer>(mesh.gameObject);
            return mesh;
        }

        /// <summary>
        /// Adds one clip per (name, length) pair to the object's Animation (made on first use);
        /// loop clips repeat.
        /// </summary>
        public static Animation Anim(GameObject go, bool loop, params object[] clips)
        {
            Animation anim = go.GetComponent<Animation>();
            if (anim == null)
            {
                anim = Add<Animation>(go);
                anim.playAutomatically = false;
            }
            for (int i = 0; i < clips.Length; i += 2)
            {
                AnimationClip clip = new AnimationClip();
                clip.name = (string)clips[i];
                clip.length = System.Convert.ToSingle(clips[i + 1]);
                clip.wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
                anim.AddClip(clip, clip.name);
            }
            return anim;
        }

        public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
        {
            BoxCollider box = Add<BoxCollider>(go);
            box.center = center;
            box.size = size;
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>Sets a field the inspector shows but the script keeps private.</summary>
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
