namespace RENDALOR.Controls.Wizard
{
    /// <summary>
    /// A wizard that fills in a result of type <typeparamref name="T"/> page by page.
    /// </summary>
    public class Wizard<T>
    {
        public Wizard(T result)
        {
            Result = result;
        }

        public T Result { get; }
    }
}
