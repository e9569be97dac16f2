/*
 * Reaches private members by reflection so tests can drive forms as their events would. The
 * assembly attribute turns off parallel test runs, so tests that share the one Global instance
 * don't run at the same time. Call rethrows the invoked method's own exception instead of the
 * reflection wrapper. Get searches base classes too, because GetField on a type does not return
 * private fields declared in its base classes.
 */
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Reaches the forms' private handlers and fields, as their events would.
    /// </summary>
    internal static class Reach
    {
        private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, ALL).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static T Get<T>(object target, string field)
        {
            for (System.Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, ALL);
                if (f != null)
                    return (T)f.GetValue(target);
            }
            // No class in the chain declares the field, so the test fails with the field's name.
            throw new System.MissingFieldException(field);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, ALL).SetValue(target, value);
        }
    }

}
