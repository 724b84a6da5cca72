using System;

namespace SchAlgoLib.Model
{
    public interface ISpaceType
    {
        /// <summary>
        /// Space type unique idependifier
        /// </summary>
        string SpaceType { get; set; }
        /// <summary>
        /// Space type description
        /// </summary>
        string Description { get; set; }
        /// <summary>
        /// Default load time for the space type
        /// </summary>
        TimeSpan LoadTime { get; set; }
        /// <summary>
        /// Default unload time for the space type
        /// </summary>
        TimeSpan UnloadTime { get; set; }
        /// <summary>
        /// Is the space type inactive
        /// </summary>
        bool Inactive { get; set; }
        /// <summary>
        /// PrimitiveSpaceType is the primative (default highest capacity space type) of the space type
        /// </summary>
        string PrimitiveSpaceType { get; set; }
        /// <summary>
        /// Is the space type default primitive space type
        /// </summary>
        bool IsDefaultPrimitiveSpaceType { get; set; }
    }
}
