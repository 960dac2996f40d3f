/*
 * Converts between storage units and MprObjects through BSON bytes in both directions. A unit is
 * written to BSON and parsed into a JSON tree, while an MprObject is serialized back to BSON and
 * rebuilt as a unit under the given container.
 */
using Zenranix.Modeler.Storage.Operations;
using Newtonsoft.Json.Bson;

namespace Zenranix.Modeler.Storage.Mpr;

public static class MprObjectConverter
{
    public static MprObject FromStorageUnit(IStorageUnit storageUnit)
    {
        UnitWriter writer = new UnitWriter(Database.TypeCache, false, false);
        byte[] contents = writer.GenerateBsonContents(storageUnit);
        return new MprObject(ContentsUtil.ParseBson(contents));
    }

    public static IStorageUnit ToStorageUnit(MprObject mprObject, IStorageUnit container)
    {
        byte[] bson = mprObject.ToBson();

        UnitContentsLoader loader = new UnitContentsLoader(new DatabaseLogStub(), Database.TypeCache, false);

        return loader.ConstructUnitFromContents(container, bson);
    }
}
