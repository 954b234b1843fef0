/*
 * Names the advert kinds: none, interesting-fact texts, or images.
 */
namespace Installer.Core.Models.Enums;

public enum AdvertType
{
    None,
    InterestingFacts,
    Images
}
