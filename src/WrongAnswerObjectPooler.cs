/// <summary>
/// The pool of the markers where a wrong tap lands.
/// </summary>
public class WrongAnswerObjectPooler : ObjectPooler
{
    public static WrongAnswerObjectPooler instance;

    void Awake()
    {
        instance = this;
        Fill("WrongAnswer");
    }
}
