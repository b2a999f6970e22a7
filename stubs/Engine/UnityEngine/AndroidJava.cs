// Stand-in for Unity's Android bridge: a Java class name resolves to the stand-in C# class of the same full name
// (stubs/Engine/Android), called by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal object target;
        internal Type type;

        internal AndroidJavaObject(object target)
        {
            this.target = target;
            type = target.GetType();
        }

        protected AndroidJavaObject() { }

        public AndroidJavaObject(string className, params object[] args)
        {
            type = ResolveClass(className);
            target = Activator.CreateInstance(type, args.Select(Unwrap).ToArray());
        }

        internal static Type ResolveClass(string className) =>
            typeof(AndroidJavaObject).Assembly.GetType(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);

        static object Unwrap(object arg) => arg is AndroidJavaObject o && !(arg is AndroidJavaProxy) ? o.target : arg;

        static object Wrap(object value, Type wanted) =>
            wanted == typeof(AndroidJavaObject) && value != null && !(value is AndroidJavaObject) ? new AndroidJavaObject(value) : value;

        object Invoke(object instance, string methodName, object[] args)
        {
            args = args.Select(Unwrap).ToArray();
            BindingFlags flags = BindingFlags.Public | (instance == null ? BindingFlags.Static : BindingFlags.Instance);
            // The first public method with this name and argument count is taken, whatever the
            // argument types; Unity picks the Java method by its full signature.
            MethodInfo method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
                ?? throw new Exception($"java.lang.NoSuchMethodError: {type.FullName}.{methodName}");
            // The called method's exception is rethrown unchanged, where Unity throws an
            // AndroidJavaException.
            try { return method.Invoke(instance, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        object Read(object instance, string fieldName)
        {
            BindingFlags flags = BindingFlags.Public | (instance == null ? BindingFlags.Static : BindingFlags.Instance);
            MemberInfo member = type.GetMember(fieldName, flags).FirstOrDefault()
                ?? throw new Exception($"java.lang.NoSuchFieldError: {type.FullName}.{fieldName}");
            return member is FieldInfo f ? f.GetValue(instance) : ((PropertyInfo)member).GetValue(instance);
        }

        public void Call(string methodName, params object[] args) => Invoke(target, methodName, args);

        public T Call<T>(string methodName, params object[] args) => (T)Wrap(Invoke(target, methodName, args), typeof(T));

        public void CallStatic(string methodName, params object[] args) => Invoke(null, methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => (T)Wrap(Invoke(null, methodName, args), typeof(T));

        public T Get<T>(string fieldName) => (T)Wrap(Read(target, fieldName), typeof(T));

        public T GetStatic<T>(string fieldName) => (T)Wrap(Read(null, fieldName), typeof(T));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { type = ResolveClass(className); }
    }

    /// <summary>A C# object handed to the Java side as an implementation of a Java interface.</summary>
    public class AndroidJavaProxy : AndroidJavaObject
    {
        public readonly string javaInterfaceName;

        public AndroidJavaProxy(string javaInterface)
        {
            javaInterfaceName = javaInterface;
            target = this;
            type = GetType();
        }

        /// <summary>The Java side calls back into the proxy by method name.</summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            // The method's result is dropped and null is returned; Unity's proxy passes the result
            // back to Java.
            GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance).Invoke(this, args);
            return null;
        }
    }
}
