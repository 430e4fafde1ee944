/*
 * Base fields, a name and a size class, inherited by each product type.
 */
using System;

namespace Products
{
    public class ProductProperties
    {
        public String Name;
        public GeneraltCapacity UnitSize;
    }
}
