// Stand-ins for outside namespaces that the scripts import and take nothing from: Amazon Cognito,
// DOTween, Cloudinary, I2 Localization, the store plug-in and Nightingale.
namespace Amazon.CognitoIdentity { }
namespace DG.Tweening { }
namespace Cloudinary { }
namespace I2.Loc { }
namespace Stores { }
namespace Nightingale { }
