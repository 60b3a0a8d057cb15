// Stand-in for the WebActivatorEx package (not served here): runs the methods that the
// assemblies in bin/ name with PreApplicationStartMethod before the application starts,
// and those named with ApplicationShutdownMethod when the application domain ends.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;

[assembly: PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) { Type = type; MethodName = methodName; }
        public Type Type { get; private set; }
        public string MethodName { get; private set; }
        public void Invoke() { Type.GetMethod(MethodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null); }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ApplicationShutdownMethodAttribute : PreApplicationStartMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            var assemblies = Directory.GetFiles(HttpRuntime.BinDirectory, "*.dll")
                .Select(f => Assembly.Load(AssemblyName.GetAssemblyName(f))).ToList();
            // Unlike WebActivatorEx, there is no Order property: methods run in the order of the
            // files and attributes.
            foreach (var a in assemblies.SelectMany(a => a.GetCustomAttributes<PreApplicationStartMethodAttribute>()))
                if (!(a is ApplicationShutdownMethodAttribute)) a.Invoke();
            AppDomain.CurrentDomain.DomainUnload += (s, e) =>
            {
                foreach (var a in assemblies.SelectMany(a => a.GetCustomAttributes<ApplicationShutdownMethodAttribute>())) a.Invoke();
            };
        }
    }
}
