/// <summary>
/// The pool of the markers that a hint puts on a listed object.
/// </summary>
public class HintObjectPooler : ObjectPooler
{
    public static HintObjectPooler instance;

    void Awake()
    {
        instance = this;
        Fill("Hint");
    }
}
