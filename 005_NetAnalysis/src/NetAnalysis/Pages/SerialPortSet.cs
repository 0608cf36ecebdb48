namespace SerialPortSet
{
    /// <summary>
    /// Element type of the pages' ObservableCollection&lt;Member1&gt; lists (SolarProtonEvents,
    /// SolarProtonEvents_Popup, DrawingSoftware_Popup, PropertyWindowWPF, PropertyWindowWrap),
    /// which are only ever cleared.
    /// </summary>
    public class Member1
    {
    }
}
