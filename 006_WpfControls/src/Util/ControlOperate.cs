using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Util
{
    /// <summary>
    /// Finds controls in the visual tree, so the tree must exist (the control loaded) first.
    /// </summary>
    public static class ControlOperate
    {
        /// <summary>
        /// The first descendant of type T, depth first, whose Name is name; an empty name takes
        /// the first T found. Null when none matches.
        /// </summary>
        public static T GetChildObject<T>(DependencyObject obj, string name = "") where T : FrameworkElement
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child is T && (string.IsNullOrEmpty(name) || ((T)child).Name == name))
                {
                    return (T)child;
                }
                T grandChild = GetChildObject<T>(child, name);
                if (null != grandChild)
                {
                    return grandChild;
                }
            }
            return null;
        }

        /// <summary>
        /// The direct children of obj that are of type T, in order.
        /// </summary>
        public static List<T> GetChildObjectList<T>(DependencyObject obj) where T : FrameworkElement
        {
            List<T> list = new List<T>();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                T child = VisualTreeHelper.GetChild(obj, i) as T;
                if (null != child)
                {
                    list.Add(child);
                }
            }
            return list;
        }

        /// <summary>
        /// Every descendant of obj of type T, depth first; the search does not go on inside a
        /// match. Null when obj is not part of a visual tree.
        /// </summary>
        public static List<T> GetDeepChildObjectList<T>(object obj) where T : FrameworkElement
        {
            DependencyObject parent = obj as DependencyObject;
            if (null == parent)
            {
                return null;
            }
            List<T> list = new List<T>();
            if (parent is T)
            {
                list.Add((T)parent);
                return list;
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                list.AddRange(GetDeepChildObjectList<T>(VisualTreeHelper.GetChild(parent, i)));
            }
            return list;
        }
    }
}
