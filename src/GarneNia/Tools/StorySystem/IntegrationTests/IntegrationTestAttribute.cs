/*
 * Defines a parameterless marker attribute with no data; only its presence matters.
 */
using System;

namespace GarneNia.Tools.StorySystem.IntegrationTests
{
    public class IntegrationTestAttribute : Attribute
    {
        public IntegrationTestAttribute() {}
    }
}
