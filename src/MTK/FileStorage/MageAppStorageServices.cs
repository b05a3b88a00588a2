/*
 * Serializable choice between two storage backends, numbered 0 and 1.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

namespace MTK.FileStorage
{
    [Serializable]
    public enum MageAppStorageServices
    {
        Azure,
        OVH,
    }
}
