/*
 * Exposes the module's name as a static string.
 */
using System;

namespace Products
{
    public class Version {
        public static String Name = "Products";
    }
}
