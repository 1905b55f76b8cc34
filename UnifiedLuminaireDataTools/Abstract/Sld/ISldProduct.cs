namespace UnifiedLuminaireDataTools.Abstract.Sld;

/// <summary>
/// A bundle (SLD) of ULD products, with operations on articles and free attributes.
/// </summary>
public interface ISldProduct : IProduct
{
    IList<IUldProduct> Products { get; }

    IList<ISldOperation> Operations { get; }

    IDictionary<string, string> Attributes { get; }

    /// <summary>Version of the bundle's file format.</summary>
    Version Version { get; }
}

/// <summary>What to do with one article of the bundle.</summary>
public interface ISldOperation
{
    int ArticleId { get; set; }

    SldOperationType OperationType { get; set; }

    ISldProduct? Parent { get; }

    SldOperationStatus OperationStatus { get; }
}

public enum SldOperationType
{
    OPERATION_TYPE_UNDEF,
    OPERATION_TYPE_REMOVE,
    OPERATION_TYPE_ADD_ALWAYS,
    OPERATION_TYPE_ADD_IF_NEWER
}

public enum SldOperationStatus
{
    OPERATION_STATUS_UNDEF
}
