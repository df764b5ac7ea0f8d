/*
 * Finds a private field or a non-public method by name on an object, searching from its runtime
 * type up through every base class, so tests can read controls and invoke event raisers that a
 * form keeps hidden.
 */
using System;
using System.Reflection;

namespace Tests
{
    /// <summary>
    /// Reaches the private controls and protected event raisers that a person drives by hand.
    /// </summary>
    internal static class Reach
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Field<T>(object owner, string name)
        {
            // The walk up base types is needed because GetField with NonPublic returns only
            // private fields declared on that exact type, not private fields of a base class.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Flags);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(Flags | BindingFlags.DeclaredOnly))
                {
                    // Only name and parameter count are compared, so the first such method met at
                    // the most derived level is invoked, and any exception it throws arrives
                    // wrapped in TargetInvocationException.
                    if (method.Name == name && method.GetParameters().Length == args.Length)
                    {
                        return method.Invoke(owner, args);
                    }
                }
            }
            throw new MissingMethodException(owner.GetType().Name, name);
        }
    }
}
