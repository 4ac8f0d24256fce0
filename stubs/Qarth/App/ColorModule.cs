// Stand-in for the Qarth framework's ColorModule: the colour module started with the other modules. Nothing in the game
// asks it for a colour, so starting it only logs that it is ready.
namespace Qarth
{
    public class ColorModule : TSingleton<ColorModule>
    {
        public void Init()
        {
            Log.i("ColorModule: init");
        }
    }
}
