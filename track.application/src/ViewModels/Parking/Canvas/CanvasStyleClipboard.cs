/*
 * Copies style from one canvas object onto another through reflection. When both objects share a
 * concrete type, the source is cloned first. Then every public, readable and writable, non-indexed
 * property not listed in NeverCopy is copied, each value going through CloneValue. When the types
 * differ, only names in SharedStyleProperties are copied, and values are assigned directly. A
 * property is written only if the target has one of the same name and exactly the same type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace track.application.ViewModels.Parking.Canvas
{
    public static class CanvasStyleClipboard
    {
        /// <summary>
        /// Identity, position, selection and preview/runtime state are excluded even between
        /// objects of the same type, so a paste never moves or re-identifies the target.
        /// </summary>
        private static readonly HashSet<string> NeverCopy = new HashSet<string>(StringComparer.Ordinal)
        {
            "Id",
            "X",
            "Y",
            "ZIndex",
            "IsSelected",
            "ObjectType",
            "DisplayName",
            "HasAnyCornerRadius",
            "InstanceId",
            "CurrentPreviewIndex",
            "LastTransitionTime",
            "FadeOpacity"
        };

        /// <summary>
        /// Allow-list used only for cross-type pastes; a name here is copied only if the target
        /// declares it with the same type.
        /// </summary>
        private static readonly HashSet<string> SharedStyleProperties = new HashSet<string>(StringComparer.Ordinal)
        {
            "CornerTopLeft",
            "CornerTopRight",
            "CornerBottomRight",
            "CornerBottomLeft",
            "CornersLinked",
            "BorderWidth",
            "BorderColor",
            "BackColor",
            "ForeColor",
            "Font",
            "FontSize",
            "FontWeight",
            "FontStyle",
            "TextAlign",
            "VerticalTextAlign",
            "LineHeight",
            "OffsetX",
            "OffsetY",
            "FillColor",
            "FillColor2",
            "UseGradient",
            "GradientAngle",
            "Opacity"
        };

        public static void Apply(CanvasObject source, CanvasObject target)
        {
            // Reference equality, so pasting an object's style onto itself does nothing.
            if (source == target)
            {
                return;
            }

            bool same = source.GetType() == target.GetType();
            // For the same type, values are read from a fresh clone, so the target gets no
            // references shared with the source object itself.
            CopyMatchingProperties(same ? source.Clone() : source, target, !same);
        }

        private static void CopyMatchingProperties(object source, object target, bool sharedOnly)
        {
            Type sourceType = source.GetType();
            Type targetType = target.GetType();
            // For a same-type paste onto a multimedia object, Path and Items are skipped below.
            // The target keeps its own media folder and item list and takes only the settings.
            bool copyMediaContent = !sharedOnly && target is MultimediaObject;

            foreach (PropertyInfo property in sourceType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead
                    || !property.CanWrite
                    || property.GetIndexParameters().Length != 0
                    || NeverCopy.Contains(property.Name))
                {
                    continue;
                }

                if (sharedOnly && !SharedStyleProperties.Contains(property.Name))
                {
                    continue;
                }

                if (copyMediaContent && (property.Name == "Path" || property.Name == "Items"))
                {
                    continue;
                }

                PropertyInfo targetProperty = targetType.GetProperty(
                    property.Name,
                    BindingFlags.Public | BindingFlags.Instance);

                // An exact type match is required: a property of the same name but a different
                // type on the target is silently skipped.
                if (targetProperty == null
                    || !targetProperty.CanWrite
                    || targetProperty.GetIndexParameters().Length != 0
                    || targetProperty.PropertyType != property.PropertyType)
                {
                    continue;
                }

                object sourceValue = property.GetValue(source);
                targetProperty.SetValue(target, sharedOnly ? sourceValue : CloneValue(sourceValue));
            }
        }

        /// <summary>
        /// Value types and strings are returned as they are. An object with a public parameterless
        /// Clone gets that clone. An IList is rebuilt as a new instance of its own runtime type,
        /// which needs a public parameterless constructor, with each element cloned recursively.
        /// For example, a List&lt;T&gt; of items that each expose Clone() becomes a new list of
        /// cloned items.
        /// </summary>
        private static object CloneValue(object value)
        {
            if (value == null)
            {
                return null;
            }

            Type type = value.GetType();
            if (type.IsValueType || value is string)
            {
                return value;
            }

            MethodInfo cloneMethod = type.GetMethod(
                "Clone",
                BindingFlags.Public | BindingFlags.Instance,
                null,
                Type.EmptyTypes,
                null);

            if (cloneMethod != null && cloneMethod.GetParameters().Length == 0)
            {
                return cloneMethod.Invoke(value, null);
            }

            if (value is IList list)
            {
                IList clonedList = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    clonedList.Add(CloneValue(item));
                }

                return clonedList;
            }

            // Any other reference type is shared between source and target, not copied.
            return value;
        }
    }
}
