namespace Common.Types {
    /// <summary>
    /// Why hp changed outside a shot; sent by the game server as an int.
    /// </summary>
    public enum ChangeHpReason {
        TimeOut
    }
}
