// Stand-in for Unity's JNI bridge (AndroidJavaClass / AndroidJavaObject). There is no Java VM
// here: a Java class name that names a C# type in stubs/ (same namespace and name) is called
// through reflection, and a Java object it returns comes back wrapped. Any other call is logged
// as "[JNI] class.method(args)" and answers default(T), as when no plug-in answers.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		const BindingFlags Members = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;

		readonly string className;
		readonly Type type;
		internal readonly object target;

		internal AndroidJavaObject(string className, Type type, object target)
		{
			this.className = className;
			this.type = type;
			this.target = target;
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Result<T>(Invoke(methodName, args));
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Result<T>(Invoke(methodName, args));
		}

		public T GetStatic<T>(string fieldName)
		{
			FieldInfo f = type == null ? null : type.GetField(fieldName, Members);
			if (f == null)
			{
				Debug.Log(string.Format("[JNI] {0}.{1}", className, fieldName));
				return default(T);
			}
			return Result<T>(f.GetValue(target));
		}

		public void Dispose()
		{
		}

		object Invoke(string methodName, object[] args)
		{
			args = args ?? new object[] { null };
			MethodInfo m = type == null ? null : type.GetMethods(Members).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			if (m == null)
			{
				Debug.Log(string.Format("[JNI] {0}.{1}({2})", className, methodName, string.Join(", ", args.Select(a => a ?? "null"))));
				return null;
			}
			object[] values = args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).target : a).ToArray();
			return m.Invoke(m.IsStatic ? null : target, BindingFlags.DoNotWrapExceptions, null, values, null);
		}

		static T Result<T>(object value)
		{
			if (value == null)
			{
				return default(T);
			}
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(value.ToString(), value.GetType(), value);
			}
			return (T)value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
			: base(className, typeof(AndroidJavaClass).Assembly.GetType(className), null)
		{
		}
	}
}
