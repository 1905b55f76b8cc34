-- Schema of the catalogue (Catalogue.dxb) as far as DBA reads it.
-- Nodes carry a subtype: files 3 = LDC; the object model in memory uses the same numbers.

-- The luminaires (articles) of the catalogue: GetLuminaireTable.
CREATE TABLE Luminaires (
    ArticleNodeID INTEGER PRIMARY KEY,
    Number TEXT NOT NULL
);

-- Files by node id: GetFile. BinaryContent holds the file's bytes (LDC, picture, ...).
CREATE TABLE Files (
    FileID INTEGER PRIMARY KEY,
    NodeSubType INTEGER NOT NULL,
    FileName TEXT,
    BinaryContent BLOB
);

-- Mounting-type names per language (LanguageID is an LCID, 0 the default language):
-- GetMountingTypeName. LandenoDefined tells the standard list from the catalogue's own types.
CREATE TABLE MountingTypes (
    MountingType INTEGER NOT NULL,
    LandenoDefined INTEGER NOT NULL,
    LanguageID INTEGER NOT NULL,
    Name TEXT NOT NULL,
    PRIMARY KEY (MountingType, LandenoDefined, LanguageID)
);

-- Luminaire search attributes, found by their ReplicationID (32 hex digits, no dashes).
CREATE TABLE LS_Attribute (
    AttributeID INTEGER PRIMARY KEY,
    ReplicationID TEXT NOT NULL UNIQUE,
    Name TEXT
);

-- An article's value of an attribute; sizes are in metres.
CREATE TABLE LS_AttributeValues (
    ArticleNodeID INTEGER NOT NULL,
    AttributeID INTEGER NOT NULL REFERENCES LS_Attribute (AttributeID),
    SingleValue REAL,
    PRIMARY KEY (ArticleNodeID, AttributeID)
);
