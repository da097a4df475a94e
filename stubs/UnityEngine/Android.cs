// Engine stand-in: plain replacements for Unity's Java bridge. No Java VM runs here, so each call
// is written to the console and nothing answers.
namespace UnityEngine
{
	public class AndroidJavaProxy
	{
		public readonly string javaInterface;

		public AndroidJavaProxy(string javaInterface)
		{
			this.javaInterface = javaInterface;
		}
	}

	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log("Java: new " + className);
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("Java: " + className + "." + methodName + "(" + string.Join(", ", args) + "), no Java VM answers");
		}
	}
}
