CREATE TABLE IF NOT EXISTS Users (
    UserName varchar(50) PRIMARY KEY,
    Password varchar(50) NOT NULL
);

CREATE TABLE IF NOT EXISTS PassTimes (
    Id serial PRIMARY KEY,
    GSId int,
    StatusId int,
    StartTime timestamp,
    EndTime timestamp
);
