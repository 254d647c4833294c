/*
 * A plain data holder with a text, a number and a Vector3 value.
 */
using UnityEngine;

namespace Assets.RenleRa.JsonDotNetUnity.TestCases.TestModels
{
    public class SimpleClassObject
    {
        public string TextValue { get; set; }

        public int NumberValue { get; set; }

        public Vector3 VectorValue { get; set; }

    }
}
