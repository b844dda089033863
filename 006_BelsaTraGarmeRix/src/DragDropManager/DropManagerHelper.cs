/*
 * Static checks that a drag-and-drop layer can use to decide whether dragged data may be dropped
 * on a target list. CanAcceptData ties them together. A drop into the same collection is a reorder
 * and needs an IList, and a drop from a read-only ItemCollection is refused. Any other drop needs
 * element-type compatibility from TestCompatibleTypes and a target that does not sit inside the
 * dragged item. TestCompatibleTypes wraps single objects with ExtractData and reduces the data to
 * one type with GetCommonBaseClass; the other helpers unwrap collection views, detect clicks on
 * scroll bars and build a list typed to the data's common base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;

namespace DragDropManager
{
    public class DropManagerHelper
    {
        public static bool TestCompatibleTypes(IEnumerable target, object data)
        {
            // See if the target list is compatible to handle the item being dragged.
            // If target is an IList<T> and data is T, or target is IList and data is object, return true
            // Also, if target is IList<T> and data is IEnumerable<T>, we return true for support multi-drag.
            // Otherwise we return false.

            // This method does not test other compatibilities, e.g. TargetList is full, property is readonly, etc.

            var ifaces = target.GetType().FindInterfaces(
                (t, o) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof (IEnumerable<>), null);

            // Each IEnumerable<T> the target implements yields its T; a target implementing
            // several gets several candidates, and any one of them is enough.
            var elementTypes = from i in ifaces
                               select i.GetGenericArguments().Single();

            if (elementTypes.Count() > 0)
            {
                // Example: data [Dog, Cat] with target List<Animal> gives the common base Animal,
                // which the target's Animal accepts, so the drop is allowed.
                var dataType = GetCommonBaseClass(ExtractData(data));
                return elementTypes.Any(t => t.IsAssignableFrom(dataType));
            }
            else
                return target is IList; // the only way we can insert data into non-generic IList is by Add(object)
        }

        protected static IEnumerable ExtractData(object data)
        {
            // if it's a collection, return it as IEnumerable; otherwise, wrap it in an array so that it returns a one-element collection.
            if (data is IEnumerable && !(data is string))
                return (IEnumerable)data;
            else
                return Enumerable.Repeat(data, 1);
        }

        public static IList GetList(IEnumerable enumerable)
        {
            // A collection view is unwrapped to its source collection; a source or value that is
            // not an IList gives null.
            if (enumerable is ICollectionView)
                return ((ICollectionView) enumerable).SourceCollection as IList;
            else
                return enumerable as IList;
        }

        public static bool IsChildOf(UIElement targetItem, UIElement sourceItem)
        {
            // Walks up from the target container through each ItemsControl that owns it as an
            // item; meeting the source item means the drop target lies inside the dragged item, as
            // in a tree.
            var current = ItemsControl.ItemsControlFromItemContainer(targetItem);
            while (current != null)
            {
                if (current == sourceItem)
                    return true;
                current = ItemsControl.ItemsControlFromItemContainer(current);
            }
            return false;
        }

        public static bool CanAcceptData(DropInfo dropInfo)
        {
            // Standard Drop rules. Can be use by ViewModel to test if can drop.

            if (dropInfo.DragInfo.SourceCollection == dropInfo.TargetCollection)
                return GetList(dropInfo.TargetCollection) != null; // The ObservableCollection.Move method requires IList.

            if (dropInfo.DragInfo.SourceCollection is ItemCollection)
                return false; // Cannot drag from read-only source (ItemCollection)

            return TestCompatibleTypes(dropInfo.TargetCollection, dropInfo.Data) &&
                !IsChildOf(dropInfo.VisualTargetItem, dropInfo.DragInfo.VisualSourceItem);
        }

        public static bool HitTestScrollBar(object sender, MouseButtonEventArgs e)
        {
            // Hit-tests at the mouse position relative to sender, then reports whether the visual
            // that was hit has a ScrollBar among its ancestors.
            var hit = VisualTreeHelper.HitTest((Visual) sender, e.GetPosition((IInputElement) sender));

            return hit != null && BelsaTra.Utils.GUIUtils.FindVisualAncestorByType<ScrollBar>(hit.VisualHit) != null;
        }

        /// <summary>
        /// Helper method to determine the common base type of a collection of objects.
        /// </summary>
        public static Type GetCommonBaseClass(IEnumerable e)
        {
            Type[] types = e.Cast<object>().Select(o => o.GetType()).ToArray();
            return GetCommonBaseClass(types);
        }

        /// <summary>
        /// Helper method to determine the common base type of a set of types.
        /// </summary>
        /// <param name="types"></param>
        /// <returns></returns>
        public static Type GetCommonBaseClass(Type[] types)
        {
            // An empty set of types gives object.
            if (types.Length == 0)
                return typeof (object);

            Type ret = types[0];
            for (int i = 1; i < types.Length; i++)
            {
                // If the next type is a base of the current answer, it becomes the answer;
                // otherwise the answer climbs its BaseType chain until it accepts the next type.
                // Example: Dog, then Cat, climbs from Dog to Animal; a following Animal keeps
                // Animal.
                if (types[i].IsAssignableFrom(ret))
                {
                    ret = types[i];
                    continue;
                }

                while (ret.IsAssignableFrom(types[i]) == false)
                {
                    ret = ret.BaseType;
                }
            }
            return ret;
        }

        /// <summary>
        /// Helper method to create a generic list typed to the common base type of the source items.
        /// </summary>
        public static IEnumerable CreateDynamicallyTypedList(IEnumerable source)
        {
            // Example: source [Dog, Cat] builds a List<Animal>, and an empty source builds a
            // List<object>. Reflection is used because the element type is known only at run time.
            Type targetType = GetCommonBaseClass(source);
            Type listType = typeof (List<>).MakeGenericType(targetType);
            MethodInfo addMethod = listType.GetMethod("Add");
            object newList = listType.GetConstructor(Type.EmptyTypes).Invoke(null);
            foreach (object obj in source)
            {
                addMethod.Invoke(newList, new[] { obj });
            }
            return (IEnumerable) newList;
        }
    }
}
