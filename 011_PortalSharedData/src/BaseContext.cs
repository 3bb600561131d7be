/*
 * Declares an empty DbContext base and the shared string length limits, from 2 up to 2000
 * characters, that the entity configurations pass to HasMaxLength.
 */
using Microsoft.EntityFrameworkCore;
namespace Portal.Shared.Data
{
    public class BaseContext : DbContext
    {
        public BaseContext()
        {
        }
    }
    public class Globals
    { 
        public static int LengthXS { get { return 2; } }
        public static int LengthSM { get { return 10; } }
        public static int LengthMD { get { return 50; } }
        public static int LengthLG { get { return 150; } }
        public static int LengthXL { get { return 500; } }
        public static int LengthMax { get { return 2000; } }
    }
}
