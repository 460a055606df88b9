/*
 * Declares one parameterless callback for objects that can be picked up.
 */
using UnityEngine;

namespace aswangapocalypse
{
    public interface IPickable
    {
        void OnProcessPicked();
    }
}
