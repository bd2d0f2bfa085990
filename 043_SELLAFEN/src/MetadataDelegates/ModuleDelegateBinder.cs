/*
 * Sets each public field of a delegate type, picked by TypeDef row number, to a delegate of that
 * same type whose target method comes from the field's own token; fields must be static, as
 * SetValue gets null.
 */
namespace MetadataDelegates
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    internal class ModuleDelegateBinder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ModuleDelegateBinder()
        {
            targetModule = typeof(ModuleDelegateBinder).Assembly.ManifestModule;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindDelegateFields(int typemdt)
        {
            Type type = targetModule.ResolveType(0x2000000 + typemdt);
            foreach (FieldInfo info in type.GetFields())
            {
                // A field token (table 0x04) plus 0x06000000 lands in table 0x0A, the MemberRef
                // table.
                MethodInfo methodInfo = (MethodInfo) targetModule.ResolveMethod(info.MetadataToken + 0x6000000);
                info.SetValue(null, (MulticastDelegate) Delegate.CreateDelegate(type, methodInfo));
            }
        }

        internal static Module targetModule;

        internal delegate void ObjectCallback(object o);
    }
}
