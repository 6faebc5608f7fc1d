/*
 * Defines a serializable exception that carries only a message and adds no state, so serializing
 * it stores just the base Exception data.
 */
using System;
using System.Runtime.Serialization;

namespace RENDALOR.Math.Regression.Linear
{
    [Serializable]
    public class LinearRegressionException : Exception, ISerializable
    {
        public LinearRegressionException(string message) : base(message)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // No extra fields exist, so the base data is all that gets written.
            base.GetObjectData(info, context);
        }
    }
}
