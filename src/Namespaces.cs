// Namespaces that the IAP files import (Telvelix/IAPService.cs, IAPMockData.cs,
// IAPProductManager.cs) and whose types no file uses.
namespace Modal { }
namespace DraleTra { }
