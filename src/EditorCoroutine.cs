/*
 * Wraps an enumerator so it can be stepped one item at a time: the static Start builds the wrapper
 * and returns it, and Update advances the routine and calls Stop once MoveNext returns false.
 */
using System.Collections;


public class EditorCoroutine
{
    private readonly IEnumerator m_routine;
    EditorCoroutine(IEnumerator a_routine)
    {
        m_routine = a_routine;
    }

    public static EditorCoroutine Start(IEnumerator a_routine)
    {
        var a_coroutine = new EditorCoroutine(a_routine);
        a_coroutine.Start();
        return a_coroutine;
    }

    void Start()
    {
    }
    public void Stop()
    {
    }
    void Update()
    {
        //Updates the function if its not finished
        if (!m_routine.MoveNext())
            Stop();
    }
}
