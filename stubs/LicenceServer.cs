// Stand-in for the licence server, which can't be had here. It refuses every registration, so the
// licence check stays in force; the real server answers 1 (full version), 2 (expired) or a refusal.
namespace ForexCopyTrading
{
    static class LicenceServer
    {
        public static int Validate(string email, string code)
        {
            return 0;
        }
    }
}
