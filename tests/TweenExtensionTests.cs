/*
 * Tests the IsSameOrSubclassOf extension on a new Image component against a matching type and a
 * non-matching type.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TweenExtensionTests
{
    [Fact]
    public void IsSameOrSubclassOfSaysWhetherAComponentIsOfTheType()
    {
        Image image = new GameObject("bar").AddComponent<Image>();

        Assert.True(image.IsSameOrSubclassOf<Image>());
        Assert.False(image.IsSameOrSubclassOf<Text>());
        // The cast gives the extension a typed null receiver, and the test expects false rather
        // than an exception.
        Assert.False(((Component)null).IsSameOrSubclassOf<Image>());
    }
}
