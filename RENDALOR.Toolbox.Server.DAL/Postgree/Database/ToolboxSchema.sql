-- Toolbox 4 PostgreSQL database: sources, substances with names and components, endpoint paths, data points and custom unit families.
create table if not exists source (
    id serial primary key,
    name text not null unique,
    kind text not null,
    qaflag integer not null,
    description text,
    donator text,
    disclaimer text,
    authors text,
    url text,
    version text,
    adopted text
);

create table if not exists substance (
    id serial primary key,
    sourceid integer references source(id),
    parentid integer references substance(id),
    componentkind integer,
    -- proportion of a component in its parent's composition
    realminqualifier integer,
    realmin real,
    realmaxqualifier integer,
    realmax real,
    typicalqualifier integer,
    typical real,
    unitreal text,
    unittypical text,
    cas integer not null,
    importsmiles text,
    smiles text,
    smiles2d text,
    substancetype integer not null
);

create table if not exists substancename (
    substanceid integer not null references substance(id),
    name text not null,
    nametype integer not null
);

create table if not exists endpointpath (
    id serial primary key,
    path text not null unique
);

create table if not exists datapoint (
    id serial primary key,
    substanceid integer not null references substance(id),
    endpointpathid integer not null references endpointpath(id),
    parameter text,
    value double precision,
    qualifier integer not null,
    minvalue double precision,
    minqualifier integer not null,
    maxvalue double precision,
    maxqualifier integer not null,
    unit text
);

-- text metadata (descriptor is null) and numerical metadata (descriptor holds the value's unit) of a data point
create table if not exists datapointmeta (
    datapointid integer not null references datapoint(id),
    position integer not null,
    name text not null,
    textvalue text,
    value double precision,
    qualifier integer,
    minvalue double precision,
    minqualifier integer,
    maxvalue double precision,
    maxqualifier integer,
    unit text
);

create table if not exists customfamily (
    identity uuid primary key,
    kind text not null,
    name text not null,
    familygroup text,
    baseunit text,
    labels text
);
