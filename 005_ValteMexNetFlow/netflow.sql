-- The capture template (netflow.mdb): the six tables of one capture store, empty. The build makes
-- bin/netflow.mdb from this file with sqlite3; the Jet stand-in (stubs/Jet) opens it. Column types
-- are the Jet types the code reads (LONG is a Jet Long Integer, YESNO a Yes/No field); dates are
-- stored as 'yyyy-MM-dd HH:mm:ss', and FlowStats.DT takes the time of insert, as Now() does in Jet.
CREATE TABLE FlowStats (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    DT DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')),
    TimeSpan SINGLE,
    NodeID LONG,
    SourceIPSort DOUBLE,
    SourcePort LONG,
    DestIPSort DOUBLE,
    DestPort LONG,
    InterfaceIDRx LONG,
    InterfaceIDTx LONG,
    Protocol BYTE,
    TotalPackets LONG,
    TotalBytes LONG
);
CREATE INDEX FlowStats_DT ON FlowStats (DT);
CREATE INDEX FlowStats_SourceIPSort ON FlowStats (SourceIPSort);
CREATE INDEX FlowStats_DestIPSort ON FlowStats (DestIPSort);
CREATE INDEX FlowStats_InterfaceIDRx ON FlowStats (InterfaceIDRx);
CREATE INDEX FlowStats_InterfaceIDTx ON FlowStats (InterfaceIDTx);

CREATE TABLE FlowCorrelation (
    IPAddressSort DOUBLE PRIMARY KEY,
    IPAddress TEXT(15),
    Hostname TEXT(255),
    FullHostname TEXT(255),
    DomainName TEXT(255),
    Country TEXT(64),
    CountryCode TEXT(3),
    IPAddressGroupID LONG,
    CacheExpiration DATETIME,
    CacheDelete DATETIME
);

CREATE TABLE NetFlowAddressToResolve (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    IPAddress DOUBLE,
    Reason BYTE,
    TStamp DATETIME
);

CREATE TABLE Nodes (
    NodeID INTEGER PRIMARY KEY AUTOINCREMENT,
    IP_Address TEXT(15),
    Caption TEXT(50),
    Unmanaged YESNO NOT NULL DEFAULT 0
);

CREATE TABLE Interfaces (
    InterfaceID INTEGER PRIMARY KEY AUTOINCREMENT,
    NodeID LONG REFERENCES Nodes (NodeID),
    InterfaceIndex LONG,
    InterfaceName TEXT(50)
);

CREATE TABLE ServicePorts (
    Port LONG NOT NULL,
    Protocol LONG NOT NULL,
    ServiceName TEXT(50),
    PRIMARY KEY (Port, Protocol)
);
