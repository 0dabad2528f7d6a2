-- The data center tables of the cinema back end, loaded into a fresh database by db/setup.sh.

CREATE TABLE database_version (
    version     varchar(20) NOT NULL,
    update_time timestamp   NOT NULL
);
INSERT INTO database_version (version, update_time) VALUES ('1.0.0', LOCALTIMESTAMP);

CREATE SEQUENCE SEQ_DA_SHO_ID_SEQ MINVALUE 0 START 0;

CREATE TABLE da_hall (
    location_cd varchar(20) NOT NULL,
    hall_cd     varchar(20) NOT NULL,
    hall_name   varchar(100),
    PRIMARY KEY (location_cd, hall_cd)
);

CREATE TABLE da_ibt (
    location_cd varchar(20) NOT NULL,
    ibt_cd      varchar(20) NOT NULL,
    ibt_name    varchar(100),
    PRIMARY KEY (location_cd, ibt_cd)
);

CREATE TABLE da_section (
    location_cd  varchar(20) NOT NULL,
    hall_cd      varchar(20) NOT NULL,
    section_cd   varchar(20) NOT NULL,
    section_name varchar(100),
    PRIMARY KEY (location_cd, hall_cd, section_cd)
);

CREATE TABLE da_setting (
    location_cd   varchar(20) NOT NULL,
    setting_cd    varchar(50) NOT NULL,
    setting_value varchar(500),
    PRIMARY KEY (location_cd, setting_cd)
);

CREATE TABLE sdk_dsn (
    cinema_link_id varchar(20) PRIMARY KEY,
    host           varchar(100) NOT NULL,
    port           varchar(10)  NOT NULL,
    database       varchar(100) NOT NULL,
    user_name      varchar(100) NOT NULL,
    password       varchar(100) NOT NULL
);

CREATE TABLE da_show (
    show_id        varchar(20) PRIMARY KEY,
    location_cd    varchar(20) NOT NULL,
    ref_seq_no     varchar(50) NOT NULL,
    hall_cd        varchar(20) NOT NULL,
    film_cd        varchar(20) NOT NULL,
    update_level   integer     NOT NULL,
    operation_date date        NOT NULL,
    start_time     timestamp   NOT NULL
);

CREATE TABLE da_market_price (
    show_id varchar(20)    NOT NULL,
    price   numeric(10, 2) NOT NULL
);

CREATE TABLE da_show_detail_ibt (
    show_id varchar(20)    NOT NULL,
    ibt_cd  varchar(20)    NOT NULL,
    price   numeric(10, 2) NOT NULL,
    PRIMARY KEY (show_id, ibt_cd)
);
