// Stand-in for the Qarth framework's ColorModule: the colour module started with the other modules. Nothing in the game
// asks it for a colour, so starting it only records and logs that it is ready.
namespace Qarth
{
    public class ColorModule : TSingleton<ColorModule>
    {
        bool m_IsInit;

        public bool isInit { get { return m_IsInit; } }

        public void Init()
        {
            m_IsInit = true;
            Log.i("ColorModule: init");
        }
    }
}
