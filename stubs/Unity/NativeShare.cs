// Stand-in for the NativeShare plug-in: no phone is here, so Share prints the text that the share
// sheet would offer.
public class NativeShare
{
    private string text;

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share()
    {
        UnityEngine.Debug.Log("Share sheet: " + text);
    }
}
