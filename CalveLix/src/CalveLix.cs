namespace CalveLix
{
    /// <summary>
    /// Delegate for method sender
    /// </summary>
    /// <param name="sender"></param>
    public delegate void EventHandler(object sender);
}
