/*
 * Loads the platform list named by the first argument, prints whether the given CPU and system IDs
 * are supported, then prints the supported CPU IDs joined by commas.
 */
using System;
using DishaSupported;

namespace DishaSupportedExample
{
    /// <summary>
    /// Usage: DishaSupportedExample.exe PLATFORM_LIST_JSON CPU_ID SYSTEM_ID
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("Usage: DishaSupportedExample.exe PLATFORM_LIST_JSON CPU_ID SYSTEM_ID");
                // A wrong argument count exits with 2.
                return 2;
            }
            var support = new DishaSupport(args[0]);
            Console.WriteLine(support.IsDishaSupported(false, true, args[1], args[2]));
            Console.WriteLine(string.Join(",", support.GetSupportedCpuIDs()));
            return 0;
        }
    }
}
