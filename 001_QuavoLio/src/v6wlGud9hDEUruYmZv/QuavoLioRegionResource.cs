using DAO.Millewin;
using DVsBZuqCc1wL0qINB0;
 namespace v6wlGud9hDEUruYmZv
	 { internal class QuavoLioRegionResource:RegionResourceBase { 
	 /// <summary>
	 /// Looks up the initialization error text for the current region in ResourcesQuavoLio.xml. The
	 /// cast throws if the manager returns a non-string object.
	 /// </summary>
	 public override string GetRegionResource()
	 { return((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("QuavoLio","ResourcesQuavoLio.xml","ERadiceMillePrescrizioniInitializeError")); } } }
