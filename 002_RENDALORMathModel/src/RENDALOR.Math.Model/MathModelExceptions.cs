using System;
using System.Runtime.Serialization;
using MathMatrixException = RENDALOR.Math.Matrices.MathMatrixException;

namespace RENDALOR.Math.Model
{
    /// <summary>The exception thrown when a mathematical model operation fails.</summary>
    [Serializable]
	public class MathModelException : Exception, ISerializable
	{
        /// <summary>Initializes a new instance of the <see cref="MathModelException" /> class.</summary>
        /// <param name="message">The message.</param>
        public MathModelException(string message)
            : base(message)
        {
        }

        /// <summary>Gets the object data.</summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The class adds no fields, so only the state Exception itself stores, such as
			// message, stack trace and inner exception, is written. Any field added here must also
			// be stored in this method, or it is lost on serialization.
			base.GetObjectData(info, context);
		}
	}

    /// <summary>
    /// The exception thrown when linear dependency in mathematical model train data is detected.
    /// </summary>
    [Serializable]
	public class LinearDependencyException : MathModelException, ISerializable
	{
        /// <summary>Initializes a new instance of the <see cref="LinearDependencyException" /> class.</summary>
        /// <param name="message">The message.</param>
        public LinearDependencyException(string message)
            : base(message)
        {
        }

        /// <summary>Gets the object data.</summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This passes through MathModelException to Exception, so a field added to either
            // class must be stored at its own level.
            base.GetObjectData(info, context);
        }
    }

}
