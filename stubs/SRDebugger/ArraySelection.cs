// Stand-in for SRDebugger's ArraySelection: an options-console value picked from a list of texts.
public class ArraySelection
{
    public string[] array;

    public int index;
}
