using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyModel;

namespace Portal.Shared.Web.Extensions
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers every exported class in loaded libraries named "&lt;namespaceRoot&gt;.*"
        /// against its matching I&lt;ClassName&gt; interface. Ignore list entries are type names
        /// without generic arity.
        /// </summary>
        public static void AddServicesFromLoadedAssemblies(
            this IServiceCollection services,
            ServiceLifetime serviceLifetime,
            List<string> ignoreList,
            bool ignoreDuplicates = false,
            string namespaceRoot = "Portal")
        {
            ignoreList = ignoreList ?? new List<string>();

            var assemblies = new List<Assembly>();

            // get runtime libraries in current app domain
            var runtimeLibraries = DependencyContext.Default.RuntimeLibraries;

            // load each library in as an assembly (needed for later use)
            foreach (var library in runtimeLibraries)
            {
                // The trailing dot means a library named exactly "Portal" is skipped.
                if (!library.Name.StartsWith($"{namespaceRoot}.")) continue;
                Console.WriteLine(library.Name);
                var asm = Assembly.Load(new AssemblyName(library.Name));
                assemblies.Add(asm);
            }

            // process assemblies
            var processedAssemblies = ProcessAssemblies(assemblies, ignoreList);

            // add processed assemblies to service collection
            foreach (var a in processedAssemblies)
            {
                // A service type already in the collection either throws or, with
                // ignoreDuplicates, keeps the existing registration.
                if (services.Any(s => s.ServiceType == a.Key))
                {
                    if (!ignoreDuplicates)
                        throw new Exception($"Duplicate service registration attempted: {a.Key} : {a.Value}");
                }
                else
                {
                    services.Add(new ServiceDescriptor(a.Key, a.Value, serviceLifetime));
                }
            }
        }

        /// <summary>
        /// Maps interface to implementation. Two assemblies yielding the same interface make
        /// Dictionary.Add throw, which is logged and rethrown.
        /// </summary>
        private static Dictionary<Type, Type> ProcessAssemblies(List<Assembly> assemblies, List<string> ignoreList)
        {
            // our key value pairs of matched types
            Dictionary<Type, Type> retVal = new Dictionary<Type, Type>();

            // foreach assembly
            foreach (var asm in assemblies)
            {
                try
                {
                    // iterate through exported types
                    foreach (var exportedType in asm.ExportedTypes)
                    {
                        // get types to add to retVal
                        var dict = IterateTypes(exportedType);

                        // handle dict items
                        // add to retVal if not in ignoredTypes
                        foreach (var t in dict)
                        {
                            // remove any generic naming for types
                            var typeName = t.Key.Name.Split('`')[0];

                            if (!ignoreList.Contains(typeName))
                            {
                                retVal.Add(t.Key, t.Value);
                            }
                        }
                    }
                }
                catch (FileNotFoundException fnfe)
                {
                    Console.WriteLine(fnfe);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    throw;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Matches an interface named "I" plus the class name, ignoring case, e.g. UserService with
        /// IUserService.
        /// </summary>
        private static Dictionary<Type, Type> IterateTypes(Type t)
        {
            Dictionary<Type, Type> retVal = new Dictionary<Type, Type>();
            var ti = t.GetTypeInfo();
            
            // if it is an object based type that can be instantiated (the container refuses an
            // abstract implementation when it is built)
            if (isObjectBased(ti) && !ti.IsAbstract)
            {
                // iterate through the type's interfaces
                foreach (var thisInterface in ti.ImplementedInterfaces)
                {
                    // we want to find an interface that implements I + itself
                    if (thisInterface.Name.ToLower().Trim() == $"I{ti.Name}".ToLower().Trim())
                    {
                        // is type generic?
                        if (ti.ContainsGenericParameters)
                        {
                            retVal.Add(thisInterface.GetGenericTypeDefinition(),
                                t.GetGenericTypeDefinition());
                        }
                        else
                        {
                            retVal.Add(thisInterface, t);
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// True for any class whose base chain reaches object; interfaces have no base type and
        /// return false.
        /// </summary>
        private static bool isObjectBased(TypeInfo t)
        {
            if (t.BaseType == typeof(object)) return true;
            if (t.BaseType != null)
                return isObjectBased(t.BaseType.GetTypeInfo());
            return false;
        }
    }
}
