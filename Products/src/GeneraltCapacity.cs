namespace Products
{
    /// <summary>
    /// Size class of a unit. Every CDP model is Small and every VelreLia model is Large.
    /// </summary>
    public enum GeneraltCapacity
    {
        Small,
        Large
    }
}
