using System;

namespace RENDALOR.Math.Matrices
{
    /// <summary>The exception thrown when a matrix operation fails.</summary>
    [Serializable]
    public class MathMatrixException : Exception
    {
        /// <summary>Initializes a new instance of the <see cref="MathMatrixException" /> class.</summary>
        /// <param name="message">The message.</param>
        public MathMatrixException(string message)
            : base(message)
        {
        }
    }
}
