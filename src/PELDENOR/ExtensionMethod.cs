/*
 * Extension methods for building child hierarchies and fetching components. The GameObject
 * overload of AddNewChild forwards to the Transform one. That overload either parents a given or
 * new object, or, for a slash-separated name, recurses one path segment at a time and reuses a
 * direct child of that name. The GetOrAddComponent overloads return an existing component or add
 * one, taking the type as a generic argument or as a type-name string; the Component overloads
 * forward to the component's GameObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PELDENOR
{
    /// <summary>
    /// 扩展方法类
    /// </summary>
    public static class ExtensionMethod
    {
        /// <summary>
        /// 给一个物体添加一个新的子物体
        /// </summary>
        /// <param name="obj">物体</param>
        /// <param name="child">子物体 如果不存在就实例化一个</param>
        /// <param name="childName">路径相当的名字（如果存在就设置路径相当的名字）</param>
        /// <returns>子物体</returns>
        public static GameObject AddNewChild(this GameObject obj, GameObject child = null, string childName = null)
        {
            // A destroyed or null GameObject gives null rather than an exception.
            if (obj)
                return AddNewChild(obj.transform, child, childName);
            else
                return null;
        }
        /// <summary>
        /// 给一个物体添加一个新的子物体
        /// </summary>
        /// <param name="trans">物体</param>
        /// <param name="child">子物体 如果不存在就实例化一个</param>
        /// <param name="childName">路径相当的名字（如果存在就设置路径相当的名字）</param>
        /// <returns></returns>
        public static GameObject AddNewChild(this Transform trans, GameObject child = null, string childName = null)
        {
            if (trans == null)
                return null;

            // Without a name the child is parented as it is (a new unnamed GameObject if none was
            // given), and no lookup by name happens.
            if (childName == null)
            {
                child = child ?? new GameObject();
                child.transform.SetParent(trans);
                return child;
            }
            string[] childNames = childName?.Split('/');
            // For "a/b/c", the first segment "a" is found or made under trans, then "b/c" (the
            // name minus "a/") is resolved under it, so each segment becomes one level of the
            // hierarchy.
            if (childNames.Length > 1)
            {
                GameObject parent = trans.AddNewChild(null, childNames.First());
                return parent.AddNewChild(null, childName.Remove(0, childNames.First().Length + 1));
            }
            // A name with no '/' reaches here, so Find searches only the direct children of trans.
            GameObject existing = trans.Find(childName)?.gameObject;
            // A child passed in wins over a found one, and a new GameObject is made only when both
            // are null.
            child = child ?? existing ?? new GameObject();
            child.transform.SetParent(trans);
            // The name is set even on a reused or passed child, so every path ends with an object
            // carrying that segment's name.
            child.name = childName;

            return child;
        }
        /// <summary>
        /// 获取或者添加组件
        /// </summary>
        /// <typeparam name="T">泛型</typeparam>
        /// <param name="go">物体</param>
        /// <returns></returns>
        public static T GetOrAddComponent<T>(this GameObject go) where T : Component
        {
            if (go)
            {
                T component = go.GetComponent<T>();
                // Unity's null comparison is true for a missing component, which triggers the add.
                if (component == null)
                {
                    component = go.AddComponent<T>();
                }
                return component;
            }
            return null;
        }
        /// <summary>
        /// 获取或者添加组件
        /// </summary>
        /// <param name="go">物体</param>
        /// <param name="type">类型</param>
        /// <returns></returns>
        public static Component GetOrAddComponent(this GameObject go, string type)
        {
            if (go)
            {
                Component component = go.GetComponent(type);
                if (component == null)
                {
                    // The string is resolved to a type by Type.GetType only for AddComponent; the
                    // lookup above uses the string directly.
                    component = go.AddComponent(Type.GetType(type));
                }
                return component;
            }
            return null;
        }
        /// <summary>
        /// 获取或者添加组件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="com"></param>
        /// <returns></returns>
        public static T GetOrAddComponent<T>(this Component com) where T : Component
        {
            // com.gameObject is read before the null check in the GameObject overload runs, so com
            // itself must not be null.
            return GetOrAddComponent<T>(com.gameObject);
        }
        /// <summary>
        /// 获取或者添加组件
        /// </summary>
        /// <param name="com"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Component GetOrAddComponent(this Component com, string type)
        {
            return GetOrAddComponent(com.gameObject, type);
        }
    }
}
