// Stand-in for Odin Inspector (Sirenix.OdinInspector), the editor extension that SplinePath is edited through;
// not the extension itself. Only the members that SplinePath calls, written from its callers, and the inspector's edit.
using System;
using System.Reflection;

namespace Sirenix.OdinInspector
{
    public class SerializedMonoBehaviour : UnityEngine.MonoBehaviour
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class OnValueChangedAttribute : Attribute
    {
        public string MethodName;

        public OnValueChangedAttribute(string methodName)
        {
            MethodName = methodName;
        }
    }

    // The inspector's part: sets a field of an object, then calls the method that the field's OnValueChanged names.
    public static class Inspector
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Edit(object target, string fieldName, object value)
        {
            FieldInfo field = target.GetType().GetField(fieldName, Members);
            field.SetValue(target, value);
            OnValueChangedAttribute onValueChanged = field.GetCustomAttribute<OnValueChangedAttribute>();
            if (onValueChanged != null)
                target.GetType().GetMethod(onValueChanged.MethodName, Members).Invoke(target, null);
        }
    }
}
