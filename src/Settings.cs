namespace ForexCopyTrading
{
    /// <summary>
    /// The application settings; Program.AppSettings holds one and nothing reads it yet.
    /// </summary>
    public class Settings
    {
    }
}
