/*
 * Three empty subclasses of Entry and Editor that add nothing to their base controls.
 */
using Xamarin.Forms;

namespace PellaVik
{
    public class CustomEntry : Entry
    {
    }

    public class CustomEntryTransparent : Entry
    {
    }

    public class CustomEditor : Editor
    {
    }
}
