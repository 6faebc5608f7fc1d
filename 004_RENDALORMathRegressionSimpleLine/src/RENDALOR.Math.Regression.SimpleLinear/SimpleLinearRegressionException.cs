/*
 * Serializable exception for simple linear regression errors, carrying only a message.
 */
using System;
using System.Runtime.Serialization;

namespace RENDALOR.Math.Regression.SimpleLinear
{
    /// <summary>Simple linear regression specific exception class.</summary>
    [Serializable()]
    public class SimpleLinearRegressionException : Exception
    {
        /// <inheritdoc />
        public SimpleLinearRegressionException(string message):base(message)
        {
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // With no fields of its own, serialization stores only the base exception data.
            base.GetObjectData(info, context);
        }
    }
}
